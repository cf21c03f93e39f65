using UnityEngine;

/// <summary>
/// The fairy's other side. It sits disabled on the fairy until Fairy.Cutscene(1) enables it; it then
/// starts the fairy's talk, and after the last line it hunts the hero down. The first kill ends the
/// hunt and the betrayal scene: the fairy stays where it struck and the camera follows the hero alone.
/// </summary>
public class Psychofairy : MonoBehaviour {
    public GameObject Text;
    public Sprite transformed;
    public Sprite supertransformed;
    bool killing;
    void Start () {
        killing = false;
        Text.GetComponent<Fairytext>().Activate();
    }
    public void ITSKILLINGTIME() {
        killing = true;
    }
    public void Transform() {
        GetComponent<SpriteRenderer>().sprite = transformed;
    }
    public void Supertransform() {
        GetComponent<SpriteRenderer>().sprite = supertransformed;
    }
    void FixedUpdate () {
        if (killing) {
            // Closes 5% of the gap to the hero each step and fries him within 1 unit, once.
            transform.position += (RudeBear.Bear.transform.position - transform.position) * .05f;
            if (Vector2.Distance(transform.position, RudeBear.Bear.transform.position) < 1) {
                RudeBear.Bear.GetComponent<RudeBear>().Fry();
                killing = false;
                Camera.main.GetComponent<Camerapan>().fairycutscene = false;
            }
        }
    }
}
