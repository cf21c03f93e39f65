/*
 * Plays the attached AudioSource each time Go is called.
 */
using UnityEngine;

public class smallhit : MonoBehaviour {
	public void Go ()
	{
		GetComponent<AudioSource> ().Play ();
	}
}
