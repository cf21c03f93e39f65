using UnityEngine;

/// <summary>
/// The hero. Walks and jumps while inputallowed, flies while superinputallowed, leaves a corpse when
/// fried, and speaks his lines with the same even/odd textsequence stepping as the other dialogue.
/// </summary>
public class RudeBear : MonoBehaviour
{
    public static GameObject Bear;
    public bool inputallowed;
    public bool superinputallowed;
    public bool rightface;
    public int textsequence;
    public GameObject corpse;
    public GameObject Rudetext;
    public string[] lines;
    Vector3 startpos;
    void Start()
    {
        Bear=gameObject;
        inputallowed=true;
        superinputallowed=false;
        rightface=true;
        textsequence=-1;
        startpos=transform.position;
    }
    /// <summary>
    /// Ends the flying form that the boss fight switches on.
    /// </summary>
    public void SaiyanOff()
    {
        superinputallowed=false;
    }
    /// <summary>
    /// Leaves a copy of the corpse where he stood and puts him back at his start, at rest.
    /// </summary>
    public void Fry()
    {
        Instantiate(corpse,transform.position,transform.rotation);
        transform.position=startpos;
        rigidbody2D.velocity=Vector2.zero;
    }
    void FixedUpdate()
    {
        if (inputallowed)
        {
            float horizontal=Input.GetAxis("Horizontal");
            rigidbody2D.velocity=new Vector2(10*horizontal,rigidbody2D.velocity.y);
            // Facing stays as it is while he stands still.
            if (horizontal>0)
            {
                rightface=true;
            }
            else if (horizontal<0)
            {
                rightface=false;
            }
            if (Input.GetAxis("Jump")>0)
            {
                // He can only jump from the ground: a short ray down, his own layer left out.
                RaycastHit2D ground=Physics2D.Raycast(transform.position,new Vector2(0,-1),transform.lossyScale.y/2+0.1f,~(1<<gameObject.layer));
                if (ground.collider!=null)
                {
                    rigidbody2D.velocity=new Vector2(rigidbody2D.velocity.x,15);
                }
            }
            if (superinputallowed)
            {
                rigidbody2D.velocity=new Vector2(rigidbody2D.velocity.x,10*Input.GetAxis("Vertical"));
            }
        }
        // An even textsequence starts the line at half its value; no line there ends the talk.
        if (textsequence>=0 && textsequence%2==0)
        {
            if (textsequence/2<lines.Length && !string.IsNullOrEmpty(lines[textsequence/2]))
            {
                Rudetext.renderer.enabled=true;
                Rudetext.GetComponent<rudetext>().Starttypetext(lines[textsequence/2]);
                textsequence++;
            }
            else
            {
                Rudetext.renderer.enabled=false;
                textsequence=-1;
            }
        }
    }
}
