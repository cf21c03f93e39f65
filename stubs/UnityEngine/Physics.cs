// Stand-in for the Unity engine: plain 2D physics, boxes only, no gravity and no collision response.
using System;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        /// <summary>The collider's box: its object's position and lossy scale.</summary>
        internal virtual void Box(out Vector2 min, out Vector2 max) { Box(Vector2.zero, new Vector2(1, 1), out min, out max); }
        internal void Box(Vector2 center, Vector2 size, out Vector2 min, out Vector2 max)
        {
            // The box ignores the object's rotation, whereas Unity's 2D colliders turn with their
            // transform.
            Vector3 s = transform.lossyScale;
            Vector2 c = transform.position + new Vector3(center.x * s.x, center.y * s.y, 0);
            Vector2 half = new Vector2(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y)) / 2;
            min = c - half;
            max = c + half;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 center;
        public Vector2 size = new Vector2(1, 1);
        internal override void Box(out Vector2 min, out Vector2 max) { Box(center, size, out min, out max); }
    }

    /// <summary>
    /// Here a polygon collider is just the unit box of its object, not its outline as in Unity.
    /// </summary>
    public class PolygonCollider2D : Collider2D { }

    public class Collision2D
    {
        public Collider2D collider { get; }
        public GameObject gameObject { get { return collider.gameObject; } }
        internal Collision2D(Collider2D collider) { this.collider = collider; }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1;
        public bool isKinematic;
        /// <summary>Degrees a second about z.</summary>
        public float angularVelocity;
        public void AddForce(Vector2 force)
        {
            if (!isKinematic) velocity += force / mass * Time.deltaTime;
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point;
    }

    public static class Physics2D
    {
        /// <summary>The nearest collider box that the ray meets within distance, on a layer in layerMask.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            RaycastHit2D hit = new RaycastHit2D();
            Vector2 dir = direction.normalized;
            float nearest = distance;
            foreach (Collider2D c in Host.Colliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                c.Box(out Vector2 min, out Vector2 max);
                float enter = 0, leave = distance;
                if (Slab(origin.x, dir.x, min.x, max.x, ref enter, ref leave) && Slab(origin.y, dir.y, min.y, max.y, ref enter, ref leave) && enter <= nearest)
                {
                    nearest = enter;
                    hit.collider = c;
                    hit.point = origin + dir * enter;
                }
            }
            return hit;
        }
        static bool Slab(float origin, float dir, float min, float max, ref float enter, ref float leave)
        {
            if (Math.Abs(dir) < 1e-6f) return origin >= min && origin <= max;
            float t1 = (min - origin) / dir, t2 = (max - origin) / dir;
            enter = Math.Max(enter, Math.Min(t1, t2));
            leave = Math.Min(leave, Math.Max(t1, t2));
            return enter <= leave;
        }
    }
}
