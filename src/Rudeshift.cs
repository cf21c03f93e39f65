/*
 * When the bear collides with this object, four linked objects rise to staggered heights above
 * where they started, stay up for about three seconds, then sink back. The collision only sets a
 * flag and a timestamp, and each physics step reads them.
 */
using UnityEngine;

public class Rudeshift : MonoBehaviour {

    public GameObject A, B, C, D;

    Vector3 apos, bpos, cpos, dpos;

    float uptime;

    bool up;


	// Use this for initialization
	void Start () {

        up = false;

        apos = A.transform.position;
        bpos = B.transform.position;
        cpos = C.transform.position;
        dpos = D.transform.position;
	}


    void OnCollisionEnter2D(Collision2D Hit) {

        if (Hit.collider.gameObject == RudeBear.Bear)
        {
            up = true;
            uptime = Time.time;
        }

    }
	
	void FixedUpdate () {

        if (up)
        {
            // Each step closes 5% of the gap to the raised target, so the motion slows as it
            // nears; A starting 7 below its goal moves 0.35 on the first step.
            A.transform.position += (apos + new Vector3(0, 7, 0) - A.transform.position) * .05f;
            B.transform.position += (bpos + new Vector3(0, 14, 0) - B.transform.position) * .05f;
            C.transform.position += (cpos + new Vector3(0, 21, 0) - C.transform.position) * .05f;
            D.transform.position += (dpos + new Vector3(0, 25, 0) - D.transform.position) * .05f;

            // The three seconds count from the latest hit, since every new collision re-stamps
            // uptime.
            if (Time.time - uptime > 3)
                up = false;
        }
        else
        {
            A.transform.position += (apos - A.transform.position) * .05f;
            B.transform.position += (bpos - B.transform.position) * .05f;
            C.transform.position += (cpos - C.transform.position) * .05f;
            D.transform.position += (dpos - D.transform.position) * .05f;
        }

	}

}
