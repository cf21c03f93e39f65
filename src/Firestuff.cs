/*
 * Fires the projectile prefab from alternating upper and lower points every half second while
 * activez is true and the linked Button is not pushed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Firestuff : MonoBehaviour {
    bool top;
    public bool activez;
    public GameObject projectile;
    public GameObject button;
    void Start () {
        top = true;
        activez = false;

	}
    /// <summary>
    /// Spawns at offset (1, 2) or (1, -1.9), flipping top each time, then restarts after 0.5 s only
    /// if activez is still set; a pushed button ends the chain without firing.
    /// </summary>
    public IEnumerator FireThing() {
        if (button.GetComponent<Button>().pushed == false) {
            if (top == true) {
                Instantiate(projectile, transform.position + new Vector3(1, 2, 0), projectile.transform.rotation);
                top = false;
            }
            else {
                Instantiate(projectile, transform.position + new Vector3(1, -1.9f, 0), projectile.transform.rotation);
                top = true;
            }
            yield return new WaitForSeconds(.5f);
            if (activez == true) {
                StartCoroutine(FireThing());
            }
        }
    }
}
