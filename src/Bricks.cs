/*
 * Sets the brick material's tiling to the object's world scale divided by four and rounded, so
 * scale 9 gives 2 repeats.
 */
using UnityEngine;

public class Bricks : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        float scalex=transform.lossyScale.x;
        float scaley=transform.lossyScale.y;
        renderer.material.mainTextureScale=new Vector2(Mathf.Round(scalex/4),Mathf.Round(scaley/4));
    }

    void Update()
    {

    }
}
