/*
 * When the player first enters this trigger, it calls FFS on the wizard and Supertransform on the
 * fairy's Psychofairy component. It skips either one whose static reference is null.
 */
using UnityEngine;

public class Endbittrigger : MonoBehaviour
{
    bool activated,go;
    void Start()
    {
        activated=false;
        go=false;
    }
    void OnTriggerEnter2D(Collider2D Hit)
    {
        if (activated==false && Hit.gameObject==RudeBear.Bear)
        {
            activated=true;
            if (Wizard.wizard!=null)
            {
                Wizard.wizard.GetComponent<Wizard>().FFS();
            }
            if (Fairy.fairy!=null)
            {
                Fairy.fairy.GetComponent<Psychofairy>().Supertransform();
            }
        }

    }
}
