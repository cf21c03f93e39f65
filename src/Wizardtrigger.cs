/*
 * Fires once, when the bear first enters this trigger, by calling Transform on Fairy.fairy's
 * Psychofairy component.
 */
using UnityEngine;

public class Wizardtrigger : MonoBehaviour {
	bool activated;
	// Use this for initialization
	void Start () {
		activated = false;
	}

	void OnTriggerEnter2D (Collider2D Hit)
	{
		if (!activated) {
			if (Hit.gameObject == RudeBear.Bear) {
				activated = true;
				Fairy.fairy.GetComponent<Psychofairy> ().Transform ();
			}
		}
	}

   
}
