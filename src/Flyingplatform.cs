/*
 * Lifts a platform once the bear first touches it. Its upward speed eases toward 25 up to a set
 * height, then eases toward zero, and the platform locks at 167.2779.
 */
using UnityEngine;

public class Flyingplatform : MonoBehaviour {
    public Sprite on;
    public Sprite off;
    public GameObject particles;
    bool activated;
    bool stillgoing;

	void Start () {
        activated = false;
        particles.GetComponent<ParticleSystem>().enableEmission = false;
        stillgoing = false;
	}
    void OnCollisionEnter2D(Collision2D Hit) {
        if (activated == false && Hit.gameObject == RudeBear.Bear) {
            activated = true;
            rigidbody2D.velocity = new Vector2(0f, 2f);
            GetComponent<SpriteRenderer>().sprite = on;
            particles.GetComponent<ParticleSystem>().enableEmission = true;
        }
    }
    void FixedUpdate() {
        if (activated) {
            if (transform.position.y <= 118.5f) {
                // Each step closes 1% of the gap to the target speed: from 2 it becomes 2 + 0.01 *
                // 23 = 2.23.
                rigidbody2D.velocity += new Vector2(0f, .01f * (25f - rigidbody2D.velocity.y));
            }
            else {
                rigidbody2D.velocity += new Vector2(0f, .01f * (0f - rigidbody2D.velocity.y));
            }
            if (transform.position.y > 166.9f) {
                particles.GetComponent<ParticleSystem>().enableEmission = false;
            }
            // Clamping the height and zeroing velocity here stops the climb exactly at the top and
            // switches the sprite off.
            if (transform.position.y > 167.2779f) {
                rigidbody2D.velocity = Vector2.zero;
                transform.position = new Vector3(transform.position.x, 167.2779f, transform.position.z);
                stillgoing = false;
                GetComponent<SpriteRenderer>().sprite = off;
            }
        }
    }
}
