/*
 * On the bear's first entry, raises the wall; one second later it makes the water rise and, unless
 * the wizard's ffs flag is set, puts the wizard into stage 3.
 */
using UnityEngine;
using System.Collections;

public class triggerwater : MonoBehaviour {
	public GameObject wall;
	public GameObject evilwater;
	bool activated;
	bool go;
	void Start () {
		activated = false;
		go = false;
	}

	void OnTriggerEnter2D (Collider2D Hit)
	{
		if (!activated) {
			if (Hit.gameObject == RudeBear.Bear) {
				activated = true;
				StartCoroutine (waitandfill());
			}
		}
	}	

	IEnumerator waitandfill ()
	{
		yield return new WaitForSeconds (1f);
		evilwater.GetComponent<Evilwater> ().Rise ();
		if (!(FindObjectOfType (typeof(Wizard)) as Wizard).ffs) {
			(FindObjectOfType (typeof(Wizard)) as Wizard).stage = 3;
		}
	}
	void FixedUpdate () {
		if (activated) {
			// Eases the wall toward y 349.1085 by 10% of the gap each fixed step: a gap of 10
			// closes by 1, then by 0.9.
			wall.transform.position = wall.transform.position + new Vector3 (0, (349.1085f - wall.transform.position.y) * .1f, 0);
		}
	}
}
