using UnityEngine;

public class Bricks : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        // One texture repeat per 4 world units; at scale 10x6 that gives 3x2 after rounding.
        float flX=transform.lossyScale.x;
        float flY=transform.lossyScale.y;
        renderer.material.mainTextureScale=new Vector2(Mathf.Round(flX/4),Mathf.Round(flY/4));
    }

    void Update()
    {

    }
}
