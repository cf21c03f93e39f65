/*
 * Enables only the box collider for corpses placed below y = -1 and only the polygon collider for
 * all others.
 */
using UnityEngine;

public class CorpseCollider : MonoBehaviour
{
    void Start()
    {
        if (transform.position.y<-1)
        {
            GetComponent<PolygonCollider2D>().enabled=false;
            GetComponent<BoxCollider2D>().enabled=true;
        }
        else
        {
            GetComponent<PolygonCollider2D>().enabled=true;
            GetComponent<BoxCollider2D>().enabled=false;
        }
    }

    void Update()
    {

    }
}
