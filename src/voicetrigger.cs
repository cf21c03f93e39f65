/*
 * Sets the bear's textsequence to id on the first overlap, once only.
 */
using UnityEngine;

public class voicetrigger : MonoBehaviour {

	bool done;
	public int id;
	void Start () {
		done = false;

	}

	void OnTriggerStay2D (Collider2D Hit)
	{
		// done is set by the first overlapping collider of any kind, so if that collider is not
		// the bear the id is never sent.
		if (!done) {
			done=true;
			if (Hit.gameObject == RudeBear.Bear) {			
				RudeBear.Bear.GetComponent<RudeBear> ().textsequence = id;
			}
		}
	}	


   
}
