// Stand-in for the Unity engine: renderers, text, lights, particles, camera and audio hold what is set on them.
namespace UnityEngine
{
    public class Renderer : Component
    {
        Material ownmaterial;
        public bool enabled = true;
        public Material material { get { return ownmaterial ?? (ownmaterial = new Material()); } set { ownmaterial = value; } }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class LineRenderer : Renderer
    {
        Vector3[] positions = new Vector3[2];
        public void SetVertexCount(int count) { positions = new Vector3[count]; }
        public void SetPosition(int index, Vector3 position) { positions[index] = position; }
        /// <summary>
        /// Both widths are ignored here, unlike Unity, where they set the line's start and end
        /// width.
        /// </summary>
        public void SetWidth(float start, float end) { }
        public Vector3 GetPosition(int index) { return positions[index]; }
    }

    public class Sprite : Object { }

    public class Material : Object
    {
        public Color color = new Color(1, 1, 1, 1);
        public Vector2 mainTextureScale = new Vector2(1, 1);
    }

    public class Mesh : Object
    {
        public Vector3[] vertices;
        public Vector2[] uv;
        public int[] triangles;
    }

    public class MeshFilter : Component
    {
        public Mesh mesh;
    }

    public class TextMesh : Component
    {
        public string text = "";
    }

    public class Light : Behaviour
    {
        public float intensity = 1;
    }

    public class ParticleSystem : Component
    {
        public bool enableEmission = true;
        public float startLifetime = 5, startSpeed = 5;
    }

    public class GUITexture : Behaviour
    {
        public Color color;
        public Rect pixelInset;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying stays true after Play here, unlike Unity, where it turns false when the clip
        /// ends.
        /// </summary>
        public void Play() { isPlaying = true; }
    }

    /// <summary>An orthographic camera; Screen gives the size of the view in pixels.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Host.objects)
                {
                    if (go.tag == "MainCamera" && go.activeInHierarchy && go.GetComponent<Camera>() != null) return go.GetComponent<Camera>();
                }
                return null;
            }
        }
        float HalfWidth { get { return orthographicSize * Screen.width / Screen.height; } }
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            // Ignores rotation and always projects orthographically, unlike Unity, which uses the
            // camera's real projection.
            return new Vector3(c.x + (p.x / Screen.width * 2 - 1) * HalfWidth, c.y + (p.y / Screen.height * 2 - 1) * orthographicSize, c.z + p.z);
        }
        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3((p.x - c.x) / HalfWidth / 2 + 0.5f, (p.y - c.y) / orthographicSize / 2 + 0.5f, p.z - c.z);
        }
    }
}
