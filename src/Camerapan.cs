/*
 * A following camera that eases toward the player, toward the midpoint between the player and the
 * fairy during its cutscene, or toward the midpoint between the player and the boss once mod is 2.
 * In boss mode it also zooms out while the player is near the screen edge. Otherwise it eases to a
 * fixed size. A dead zone stops small corrections from jittering the view.
 */
using UnityEngine;

public class Camerapan : MonoBehaviour
{
    public GameObject RudeBear;
    GameObject fairy;
    bool pan;
    float timer;
    public float mod;
    public bool fairycutscene;
    float desiredsize;
    // Use this for initialization
    void Start()
    {
        pan=false;
        mod=1;
        fairycutscene=false;
        desiredsize=20;
    }

    void FixedUpdate()
    {
        Vector3 move;
        if (fairycutscene==true && Fairy.fairy!=null)
        {
            // Each step covers 5% of the remaining offset. In boss mode that rate is doubled by
            // mod.
            move=((RudeBear.transform.position+Fairy.fairy.transform.position)/2-transform.position)*0.05f;
        }
        else if (mod==2 && BadBear.badbear!=null)
        {
            move=((RudeBear.transform.position+BadBear.badbear.transform.position)/2-transform.position)*0.05f*mod;
        }
        else
        {
            move=(RudeBear.transform.position-transform.position)*0.05f*mod;
        }
        if (mod==2 && BadBear.badbear!=null)
        {
            Vector2 viewportpos=Camera.main.WorldToViewportPoint(RudeBear.transform.position);
            // Grows the target size by 0.5 while the player is in the outer 10% of the viewport.
            // Elsewhere it shrinks by 0.2 while it is at least 20, so it settles just under 20.
            if (viewportpos.x<0.1 || viewportpos.x>0.9f || viewportpos.y<0.1f || viewportpos.y>0.9f)
            {
                desiredsize+=0.5f;
            }
            else if (desiredsize>=20)
            {
                desiredsize-=0.2f;
            }
            Camera.main.orthographicSize+=(desiredsize-Camera.main.orthographicSize)*0.1f;
        }
        else
        {
            Camera.main.orthographicSize+=(11.50497f-Camera.main.orthographicSize)*0.1f;
        }
        // Panning starts once a step would exceed 0.4 horizontally or 0.15 vertically. With mod 1
        // that means an offset of more than 8 units in x or 3 units in y.
        if (Mathf.Abs(move.x)>0.4f || Mathf.Abs(move.y)>0.15f)
        {
            pan=true;
        }
        if (pan==true)
        {
            transform.position+=new Vector3(move.x,move.y,0);
            if (Mathf.Abs(move.x)<0.05f && Mathf.Abs(move.y)<0.05f)
            {
                // Panning stops only after more than 20 consecutive steps with both move
                // components under 0.05.
                timer++;
                if (timer>20)
                {
                    pan=false;
                }
            }
            else
            {
                timer=0;
            }
        }
    }
}
