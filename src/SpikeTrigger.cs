/*
 * Bear contact refreshes a timestamp and, on first entry, starts Firestuff's FireThing coroutine
 * and sets its activez; after a second without contact, activez is cleared and Firestuff's
 * StopAllCoroutines runs.
 */
using UnityEngine;


public class SpikeTrigger : MonoBehaviour {
	

	public GameObject Firewall;

	float timestarted;

	bool on;

	void OnTriggerStay2D(Collider2D Hit) {

		if (Hit.gameObject == RudeBear.Bear) {

			timestarted = Time.time;
			if (!on) {

				on = true;
				StartCoroutine(Firewall.GetComponent<Firestuff>().FireThing());
				Firewall.GetComponent<Firestuff>().activez = true;


			}
		}
		
	}

	// Use this for initialization
	void Start () {
		on = false;
	}
	
	void FixedUpdate () {

		if (timestarted < Time.time - 1 && on) {

			Firewall.GetComponent<Firestuff>().activez = false;
			Firewall.GetComponent<Firestuff>().StopAllCoroutines();
			on = false;
		}
		
	}
}
