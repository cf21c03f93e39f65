/*
 * Moves a character through numbered stages in FixedUpdate: it eases to a first point, starts the
 * Wiztext dialogue, stands and fires a beam, drifts off, rises firing a second beam, then settles
 * at a last point or flies off diagonally. Stages also change from outside: Wiztext sets 2,
 * triggerwater sets 3, GoFairy sets 5, and FFS raises a flag that sends stages 0 to 3 to stage 4.
 * Both beams push the bear and corpses and draw a LineRenderer on Hotspot, while a frame counter
 * animates the floating sprites whenever floatingz is set.
 */
using UnityEngine;

public class Wizard : MonoBehaviour {
	public Sprite[] floating;
	public Sprite[] floatingleft;
	public Sprite standing;
	public Sprite casting;
	public GameObject Hotspot;
	/// <summary>
	/// Static handle to this object, assigned in Start.
	/// </summary>
	public static GameObject wizard;
	GameObject rb;
	int counter;
	int count;
	Wiztext wiztext;
	bool right;
	/// <summary>
	/// Once true, stages 0 to 3 jump to stage 4 on the next fixed step; Wiztext and triggerwater
	/// also read it to skip their own steps.
	/// </summary>
	public bool ffs;
	bool floatingz;
	public int stage;
	float distance;
	/// <summary>
	/// Time.time of the last step the beam condition held; the beam stays drawn for 0.3 s after it.
	/// </summary>
	float deathraytime;
	public void Turnleft ()
	{
		right = false;
	}
	public void GoFairy ()
	{
		stage = 5;
	}
	void Start () {
		right = true;
		wizard = this.gameObject;
		// RudeBear.Bear must already be assigned here, since both beam methods dereference rb
		// every fixed step.
		rb = RudeBear.Bear;
		count = 0;
		counter = 0;
		floatingz = true;
		deathraytime = 0f;
		wiztext = FindObjectOfType (typeof(Wiztext)) as Wiztext;
		stage = 0;
	}
	public void FFS () {
		ffs = true;
	}
	/// <summary>
	/// Stage 3 beam: fires while the bear is within 20 units and only ever pushes the bear away, at
	/// 5 per step.
	/// </summary>
	void TractorBeam2 ()
	{
		if (Mathf.Abs (Vector2.Distance (transform.position, rb.transform.position)) < 20) {
			deathraytime = Time.time;
		}
		if (Time.time - deathraytime < .3f) {
			Hotspot.GetComponent<LineRenderer> ().SetPosition (0, Hotspot.transform.position);
			// The ray ends at the bear's distance and ignores layer 9, so the first other collider
			// in between is the one pushed.
			RaycastHit2D hit = Physics2D.Raycast (Hotspot.transform.position, (rb.transform.position - Hotspot.transform.position), Vector2.Distance (Hotspot.transform.position, rb.transform.position), ~(1 << 9));
			Hotspot.GetComponent<LineRenderer> ().SetPosition (1, hit.point);
			
			if (hit.collider != null) {
				
				if (hit.collider.gameObject!=null) {
					if (hit.collider.tag=="Corpse") {
						Rigidbody2D thathit = hit.collider.rigidbody2D;
						// Corpses gain 10 units of velocity per fixed step along the direction
						// from this object to them.
						thathit.velocity=thathit.velocity+(new Vector2(hit.collider.transform.position.x-transform.position.x,hit.collider.transform.position.y-transform.position.y).normalized*10);
					} else {
						if (hit.collider.gameObject == rb) {
							Rigidbody2D thathit = hit.collider.rigidbody2D;
							thathit.velocity=thathit.velocity+(new Vector2(hit.collider.transform.position.x-transform.position.x,hit.collider.transform.position.y-transform.position.y).normalized*5);
							Hotspot.GetComponent<LineRenderer> ().SetPosition (1, rb.transform.position);
						}
					}
				}
			}
			Hotspot.GetComponent<LineRenderer> ().enabled = true;
		} else {
			Hotspot.GetComponent<LineRenderer> ().enabled = false;
		}
	}
	/// <summary>
	/// Stage 1 beam: fires while the bear's x is less than 6 beyond this object's x, which includes
	/// any position to the left.
	/// </summary>
	void TractorBeam () {
		if (rb.transform.position.x-6<transform.position.x) {
			deathraytime = Time.time;
		}
		if (Time.time - deathraytime < .3f) {
			Hotspot.GetComponent<LineRenderer> ().SetPosition (0, Hotspot.transform.position);
			RaycastHit2D hit = Physics2D.Raycast (Hotspot.transform.position, (rb.transform.position - Hotspot.transform.position), Vector2.Distance (Hotspot.transform.position, rb.transform.position), ~(1 << 9));
			Hotspot.GetComponent<LineRenderer> ().SetPosition (1, hit.point);
			
			if (hit.collider != null) {
				
				if (hit.collider.gameObject!=null) {
					if (hit.collider.tag=="Corpse") {
						Rigidbody2D thathit = hit.collider.rigidbody2D;
						thathit.velocity=thathit.velocity+(new Vector2(hit.collider.transform.position.x-transform.position.x,hit.collider.transform.position.y-transform.position.y).normalized*10);
					} else {
						if (hit.collider.gameObject == rb) {
							if (rb.transform.position.x<transform.position.x)
							{
								Rigidbody2D thathit = hit.collider.rigidbody2D;
								// Subtracting the outward direction pulls the bear back toward
								// this object: wizard at (0,0) and bear at (-3,4) give direction
								// (-0.6,0.8), so its velocity gains (9,-12).
								thathit.velocity=thathit.velocity-(new Vector2(hit.collider.transform.position.x-transform.position.x,hit.collider.transform.position.y-transform.position.y).normalized*15);
							}
							else
							{
								Rigidbody2D thathit = hit.collider.rigidbody2D;
								thathit.velocity=thathit.velocity+(new Vector2(hit.collider.transform.position.x-transform.position.x,hit.collider.transform.position.y-transform.position.y).normalized*5);
							}
							// Pins the beam's end to the bear's centre rather than the ray's
							// contact point.
							Hotspot.GetComponent<LineRenderer> ().SetPosition (1, rb.transform.position);
						}
					}
				}
			}
			Hotspot.GetComponent<LineRenderer> ().enabled = true;
		} else {
			Hotspot.GetComponent<LineRenderer> ().enabled = false;
		}
	}
	void FixedUpdate () {
		if (stage == 0) {
			if (ffs) {
				stage = 4;
			} else {
				
				Vector3 target = new Vector3 (261.1537f, 342.9156f, 0);
				// Covers 6% of the remaining gap each fixed step, so the approach slows and ends
				// only through the 0.1 distance check.
				transform.position = transform.position + (target - transform.position) * .06f;
				if (Vector2.Distance (target, transform.position) < .1f) {
					stage = 1;
					wiztext.Go (this.gameObject);
				}
			}
		} else {
			if (stage == 1) {
				if (ffs) {
					stage = 4;
				} else {
					
					floatingz = false;
					this.GetComponent<SpriteRenderer> ().sprite = standing;
					Hotspot.GetComponent<LineRenderer> ().enabled = false;
					TractorBeam ();
				}
			} else {
				if (stage == 2) {
					if (ffs) {
						stage = 4;
					} else {
						floatingz = true;
						
						Vector3 target = new Vector3 (229.7886f, 360.9014f, 0);
						transform.position = transform.position + (target - transform.position) * .02f;
						Hotspot.GetComponent<LineRenderer> ().enabled = false;
					}
				} else
				if (stage == 3) {
					if (ffs) {
						stage = 4;
					} else {
						
						TractorBeam2 ();
						// Rises 0.1 units per fixed step until y passes 450.
						transform.position = transform.position + new Vector3 (0, .1f, 0);
						if (transform.position.y > 450) {
							stage = 4;
						}
					}
				} else
				if (stage == 4) {
					Hotspot.GetComponent<LineRenderer> ().enabled = false;
					
					Vector3 target = new Vector3 (337.2621f, 453.5066f, 0);
					transform.position = transform.position + (target - transform.position) * .02f;
				}
				else {
					if (stage == 5) {
						Hotspot.GetComponent<LineRenderer> ().enabled = false;
						
						// Has no target or stop, so the object keeps moving up-left by 0.25 per
						// axis every fixed step.
						transform.position = transform.position + new Vector3 (-.25f, .25f, 0);
					}
				}
			}
		}
		if (floatingz) {
			counter++;
			// Advances one frame every 6 fixed steps and wraps at floating.Length.
			if (counter >= 6) {
				counter = 0;
				count++;
				if (count >= floating.Length) {
					count = 0;
				}
				if (right)
				{
					GetComponent<SpriteRenderer> ().sprite = floating [count];
				}
				else
				{
					// floatingleft uses the same index, so it needs at least as many frames as
					// floating.
					GetComponent<SpriteRenderer> ().sprite = floatingleft [count];
				}
			}
		}
	}
}
