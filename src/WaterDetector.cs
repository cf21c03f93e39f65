using UnityEngine;

/// <summary>
/// Sits on the thin trigger band at the water's surface: a body falling in splashes the water, and one
/// moving inside it stirs the surface.
/// </summary>
public class WaterDetector : MonoBehaviour {
    void OnTriggerEnter2D(Collider2D Hit) {
        if (Hit.rigidbody2D != null) {
            transform.parent.GetComponent<Evilwater>().Splash(Hit.transform.position.x, Hit.rigidbody2D.velocity.y);
        }
    }
    void OnTriggerStay2D(Collider2D Hit) {
        if (Hit.rigidbody2D != null) {
            transform.parent.GetComponent<Evilwater>().Splish(Hit.transform.position.x, Hit.rigidbody2D.velocity.magnitude);
        }
    }
}
