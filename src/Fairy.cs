/*
 * Drives a companion sprite that animates through left or right frame sets and eases toward a
 * point behind the bear with a sine bob. While the R axis is held, it casts a beam from Hotspot
 * toward the mouse that shrinks and eventually destroys Corpse-tagged objects. The static fairy
 * field is set in Start for other scripts. The start flag keeps the fairy idle and facing the bear
 * until cleared, and Cutscene switches it to scripted movement.
 */
using UnityEngine;

public class Fairy : MonoBehaviour {
    RudeBear rb;
    public Vector3 effectiveposition;
    public GameObject Hotspot;
    public Sprite[] leftones;
    public Sprite[] rightones;
    int count;
    int counter;
    bool right;
    public bool start;
    bool allowedtoburn;
    /// <summary>
    /// Set to this instance in Start.
    /// </summary>
    public static Fairy fairy;
    bool cutscening;
    int cutscenenumber;
    void Start () {
        start = true;
        effectiveposition = transform.position;
        cutscening = false;
        fairy = this;
        right = true;
        counter = 0;
        count = 0;
        rb = FindObjectOfType(typeof(RudeBear)) as RudeBear;
        allowedtoburn = true;
	}
    public void Cutscene(int cutscene) {
        cutscening = true;
        cutscenenumber = cutscene;
        if (cutscene == 1) {
            GetComponent<Psychofairy>().enabled = true;
        }
    }
	void FixedUpdate () {
        counter++;
        // The frame advances once every five fixed steps; count wraps at leftones.Length and also
        // indexes rightones.
        if (counter > 4) {
            counter = 0;
            count++;
            if (count == leftones.Length) {
                count = 0;
            }
            bool rightface = true;
            if (!cutscening) {
                rightface = rb.rightface;
            }
            // While start is set, facing follows which side of the fairy the bear is on rather
            // than the bear's own facing.
            if(start) {
                if (RudeBear.Bear.transform.position.x < transform.position.x) {
                    rightface = false;
                }
                else {
                   rightface = true;
                }
            }
            if (rightface) {
                GetComponent<SpriteRenderer>().sprite = rightones[count];
            }
            else {
                GetComponent<SpriteRenderer>().sprite = leftones[count];
            }
        }
        // Outside cutscenes and after start is cleared, effectiveposition closes 10% of the gap
        // each step to a point 2 units behind the bear and 1.5 up; the visible position adds a
        // 0.6-unit sine bob.
        if (!cutscening && !start) {
            if (rb.rightface == true) {
                effectiveposition += (rb.transform.position + new Vector3(-2, 1.5f, 0.1f) - effectiveposition) * .1f;
            }
            else {
                effectiveposition += (rb.transform.position + new Vector3(2, 1.5f, 0.1f) - effectiveposition) * .1f;
            }

            transform.position = effectiveposition + .6f * new Vector3(0,Mathf.Sin(Time.time * 2.2f),0);
            if (rb.inputallowed && Input.GetAxis("R") > 0f) {
                Hotspot.GetComponent<LineRenderer>().SetPosition(0, Hotspot.transform.position);
                // The ray runs from Hotspot toward the mouse's world point, stops at that distance
                // and is filtered by the layer mask; the beam ends at the hit point, or at the
                // mouse point when nothing is hit.
                RaycastHit2D hit = Physics2D.Raycast(Hotspot.transform.position, Camera.main.ScreenToWorldPoint(Input.mousePosition) - Hotspot.transform.position, Vector2.Distance(Hotspot.transform.position, Camera.main.ScreenToWorldPoint(Input.mousePosition)), -769);
                Hotspot.GetComponent<LineRenderer>().SetPosition(1, hit.point);
                if (hit.collider != null) {
                    if (hit.collider.gameObject != null) {
                        if (hit.collider.tag == "Corpse") {
                            // Each step scales a Corpse by 0.96 and its mass by 0.96 cubed, about
                            // 0.885, keeping mass in line with volume. From a lossy x scale of 2
                            // it is destroyed after nine steps, when 2 * 0.96^9 is about 1.38.
                            float amount = .96f;
                            hit.collider.transform.localScale *= amount;
                            hit.collider.rigidbody2D.mass *= Mathf.Pow(amount, 3);
                            if (hit.collider.transform.lossyScale.x <= 1.4f) {
                                Destroy(hit.collider.gameObject);
                            }
                        }
                    }
                }
                else {
                    Hotspot.GetComponent<LineRenderer>().SetPosition(1, Camera.main.ScreenToWorldPoint(Input.mousePosition));
                }
                Hotspot.GetComponent<LineRenderer>().enabled = true;
            }
            else {
                Hotspot.GetComponent<LineRenderer>().enabled = false;
            }
        }
        else if (cutscening) {
            if (cutscenenumber == 1) {
                effectiveposition += (new Vector3(194.3335f, 265.3533f, 0) - effectiveposition) * .02f;
            }
            transform.position = effectiveposition + .6f * new Vector3(0, Mathf.Sin(Time.time * 2.2f), 0);
        }
    }
}
