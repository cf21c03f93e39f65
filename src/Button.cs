/*
 * A pressure button pressed by the player or by any object tagged Corpse. It sinks 1 unit while
 * held and rises back when released. Only a button named ButtonA toggles its linked spike
 * platforms, once on press and once on release.
 */
using UnityEngine;
using System.Collections;

public class Button : MonoBehaviour
{
    float pos;
    public bool pushed;
    float time;
    bool waspushed;
    public GameObject[] affected;
    IEnumerator kludge()
    {
        yield return new WaitForSeconds(0.1f);
        pushed=true;
    }
    void Start()
    {
        pushed=false;
        waspushed=false;
        pos=transform.position.y;
    }
    /// <summary>
    /// Each step of contact refreshes the press time, which keeps the button held for as long as
    /// something rests on it.
    /// </summary>
    void OnCollisionStay2D(Collision2D Hit)
    {
        if (Hit.collider.gameObject==RudeBear.Bear || Hit.collider.tag=="Corpse")
        {
            pushed=true;
            time=Time.time;
        }
    }
    void FixedUpdate()
    {
        // waspushed tracks the previous state, so the toggles fire only on the edges between
        // pressed and released, not on every step.
        if (pushed==true)
        {
            if (waspushed==false)
            {
                waspushed=true;
                if (name=="ButtonA")
                {
                    foreach (GameObject platform in affected)
                    {
                        platform.GetComponent<SpikePlatform>().Toggle();
                    }
                }
            }
            // Eases 10% per step toward one unit below the resting height stored in pos.
            transform.position+=new Vector3(0,0.1f*(pos-1-transform.position.y),0);
            // The button releases 0.5 s after the last contact.
            if (pushed==true && Time.time-time>0.5f)
            {
                pushed=false;
            }
        }
        else
        {
            if (waspushed==true)
            {
                waspushed=false;
                if (name=="ButtonA")
                {
                    foreach (GameObject platform in affected)
                    {
                        platform.GetComponent<SpikePlatform>().Toggle();
                    }
                }
            }
            transform.position+=new Vector3(0,0.1f*(pos-transform.position.y),0);
        }
    }
}
