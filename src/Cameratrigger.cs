/*
 * Drops the linked gate 6.5 units at start. When the player first enters the trigger, it starts
 * fairy cutscene 1, switches the camera to its fairy framing, and then eases the gate back up 10%
 * per step to its stored height.
 */
using UnityEngine;

public class Cameratrigger : MonoBehaviour
{
    public GameObject gate;
    bool activated;
    float y;
    void Start()
    {
        activated=false;
        y=gate.transform.position.y;
        gate.transform.position-=new Vector3(0,6.5f,0);
    }
    void OnTriggerEnter2D(Collider2D Hit)
    {
        if (activated==false && Hit.gameObject==RudeBear.Bear)
        {
            activated=true;
            Fairy.fairy.Cutscene(1);
            Camera.main.GetComponent<Camerapan>().fairycutscene=true;
        }
    }
    void FixedUpdate()
    {
        if (activated==true)
        {
            gate.transform.position+=new Vector3(0,(y-gate.transform.position.y)*0.1f,0);
        }
    }
}
