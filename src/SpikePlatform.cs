/*
 * A spike platform bobs up and down on a one-second cosine cycle around its starting height, and
 * Toggle switches between bobbing and easing back to that height.
 */
using UnityEngine;



public class SpikePlatform : MonoBehaviour {

    bool activez;

    float Initialpos;

    float initialtime;


	// Use this for initialization
	void Start () {

        initialtime = Time.time;
        
        activez = true;

        Initialpos = transform.position.y;

	}
	
    public void Toggle()
    {
        if (activez)
        {
            activez = false;
        }
        else
        {
            // Reactivating sets initialtime to zero, so the wave's phase then follows Time.time
            // itself.
            initialtime = 0;
            activez = true;
        }
    }

	void FixedUpdate () {

        if (activez)
        {

            if (this.name == "A")
            {
                // The object named A swings opposite the others: at phase zero its goal is 0.1
                // above start, and half a cycle later 5.5 below; the platform moves 20% of the way
                // to the goal per step.
                Vector3 goalpos = new Vector3(transform.position.x, Initialpos - 2.7f + 2.8f * Mathf.Cos((Time.time - initialtime) * 2 * 3.14159f), transform.position.z);
                transform.position += (goalpos - transform.position) * .2f;
            }
            else
            {
                // Mirror image: the goal ranges from 0.1 below start to 5.5 above.
                Vector3 goalpos = new Vector3(transform.position.x, Initialpos + 2.7f - 2.8f * Mathf.Cos((Time.time - initialtime) * 2 * 3.14159f), transform.position.z);
                transform.position += (goalpos - transform.position) * .2f;
            }
            
        }
        else
        {
            transform.position += new Vector3(0, .1f * (Initialpos - transform.position.y), 0);
        }

	}

}
