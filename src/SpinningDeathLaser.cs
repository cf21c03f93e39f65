/*
 * Each child except one named 0 casts a ray outward from the parent's centre through itself, draws
 * it as a LineRenderer beam, and fries the bear if that is the first thing hit. Unlocked, the
 * emitter spins at 25 degrees per second if named 2, otherwise -50; locked, it stops and eases
 * toward 45 degrees.
 */
using UnityEngine;


public class SpinningDeathLaser : MonoBehaviour {

    public bool locked;

	// Use this for initialization
	void Start () {

		locked = false;

        foreach (Transform child in transform)
        {
            if (child.name != "0")
            {

                child.GetComponent<LineRenderer>().SetPosition(0, child.position);

            }

        }

	}
	
	void FixedUpdate () {

        if (!locked)
        {
            if (this.name == "2")
            {
                GetComponent<Rigidbody2D>().angularVelocity = 25f;
            }
            else
            {
                GetComponent<Rigidbody2D>().angularVelocity = -50f;
            }
        }
        else
        {

            GetComponent<Rigidbody2D>().angularVelocity = 0;
            // A factor of 3*deltaTime takes a fraction of the remaining angle each step, so the
            // turn slows as it nears 45.
            transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0, 0, 45), 3 * Time.deltaTime);

        }

        foreach (Transform child in transform)
		{
			if (child.name != "0")
			{

				child.GetComponent<LineRenderer>().SetPosition(0, child.position);

                // The mask excludes layer 9; the direction is the child's offset from the centre,
                // so the beams point radially.
                RaycastHit2D Hit = Physics2D.Raycast(child.position, child.position - transform.position, 100, ~(1 << 9));

				if (Hit.collider != null) {

					if (Hit.collider.gameObject == RudeBear.Bear) {
						
						RudeBear.Bear.GetComponent<RudeBear>().Fry();

					}
				}


				// On a miss, the beam's far end is drawn at the end of the ray's 100-unit range.
				child.GetComponent<LineRenderer>().SetPosition(1, Hit.collider != null ? (Vector3)Hit.point : child.position + (child.position - transform.position).normalized * 100);

			}

		}

	}
}
