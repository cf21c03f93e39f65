/*
 * A boss that flickers between two sprites, then floats and sways near the player while a smoke
 * particle system shows its remaining health. Transformtime starts the one-time Sequence
 * coroutine, which hands off to the repeating changepos coroutine. FixedUpdate drives the movement
 * chosen by motion, drains hp while the player stays close, and handles defeat. Negative hp values
 * double as stage markers after death: -1000 means the fall has begun and -2000 means the final
 * sequence has been started.
 */
using UnityEngine;
using System.Collections;

public class BadBear : MonoBehaviour
{
    public GameObject smoke;
    /// <summary>
    /// Guards Transformtime so the flicker sequence can only be started once.
    /// </summary>
    bool  transformstarted;
    public Sprite rightrude,rightbad,floatright,floatleft,action1left,action2left,action3left,action1right,action2right,action3right;
    int hp,maxhp;
    public GameObject crayjectile;
    public static GameObject badbear;
    Vector3 initialpos;
    float slerpspeed,timez;
    int motion;
    Vector3 desiredpos;
    bool facingright;
    /// <summary>
    /// Set to 0 in motion mode 1 and never reset in the shown code, so from then on FixedUpdate
    /// picks a float sprite from facingright every step.
    /// </summary>
    int doingsomething;
    // Use this for initialization
    void Start()
    {
        initialpos=transform.position;
        maxhp=375;
        hp=maxhp;
        doingsomething=-1;
        badbear=gameObject;
        smoke.GetComponent<ParticleSystem>().enableEmission=false;
        transformstarted=false;
        desiredpos=transform.position;
        slerpspeed=0;
        motion=0;
    }
    public void Transformtime()
    {
        if (transformstarted==false)
        {
            transformstarted=true;
            StartCoroutine(Sequence());
        }

    }
    /// <summary>
    /// The flicker delay i starts at 0.1 s and shrinks by 0.0015 s each pass, giving 67 passes and
    /// about 6.8 s of flicker that speeds up. After that the boss glides toward an offset of
    /// (-30,10), player input and the camera's two-target mode switch on, and swaying begins 2.2 s
    /// later.
    /// </summary>
    IEnumerator Sequence()
    {
        float i=0.1f;
        while (i>0)
        {
            GetComponent<SpriteRenderer>().sprite=rightbad;
            yield return new WaitForSeconds(i);
            GetComponent<SpriteRenderer>().sprite=rightrude;
            yield return new WaitForSeconds(i);
            i-=0.0015f;
        }
        smoke.GetComponent<ParticleSystem>().enableEmission=true;
        GetComponent<SpriteRenderer>().sprite=floatleft;
        motion=1;
        desiredpos=transform.position+new Vector3(-30,10,0);
        slerpspeed=0.02f;
        RudeBear.Bear.GetComponent<RudeBear>().inputallowed=true;
        RudeBear.Bear.GetComponent<RudeBear>().superinputallowed=true;
        Camera.main.GetComponent<Camerapan>().mod=2;
        yield return new WaitForSeconds(2.2f);
        motion=2;
        timez=Time.time;
        StartCoroutine(changepos());
    }
    /// <summary>
    /// Each cycle sways for 3 s, fires a projectile unless the player is within 5 units, eases to a
    /// new random point for 2.2 s, fires again, and then restarts itself. It only ends through
    /// StopAllCoroutines on defeat.
    /// </summary>
    IEnumerator changepos()
    {
        yield return new WaitForSeconds(3);
        if (Vector2.Distance(RudeBear.Bear.transform.position,transform.position)>=5)
        {
            Instantiate(crayjectile,transform.position,crayjectile.transform.rotation);
        }
        // The integer overload of Random.Range excludes its upper bound, so x falls in 280..299
        // and y in 460..469.
        desiredpos=new Vector3(Random.Range(280,300),Random.Range(460,470),0);
        motion=1;
        yield return new WaitForSeconds(2.2f);
        if (Vector2.Distance(RudeBear.Bear.transform.position,transform.position)>=5)
        {
            Instantiate(crayjectile,transform.position,crayjectile.transform.rotation);
        }
        motion=2;
        StartCoroutine(changepos());

    }
    void FixedUpdate()
    {
        if (hp>0)
        {
            // Contact within 4 units removes 1 hp per physics step, so 375 steps of contact defeat
            // the boss. Smoke lifetime shrinks in proportion, for example 0.55*187/375 ≈ 0.27 at
            // half health.
            if (Vector2.Distance(RudeBear.Bear.transform.position,transform.position)<=4)
            {
                smoke.GetComponent<ParticleSystem>().renderer.material.color=new Color32(255,0,0,255);
                hp--;
                smoke.GetComponent<ParticleSystem>().startLifetime=0.55f*hp/maxhp;
            }
            else
            {
                smoke.GetComponent<ParticleSystem>().renderer.material.color=new Color32(30,51,32,255);
            }
        }
        if (motion==1)
        {
            doingsomething=0;
            // Moves 2% of the remaining distance each step, an easing that slows down as the
            // target gets close and never quite reaches it.
            transform.position+=slerpspeed*(desiredpos-transform.position);
        }
        else if (motion==2)
        {
            // The sway is a velocity rather than a position: ±30 horizontally at 2 rad/s and ±5
            // vertically at twice that rate, timed from timez.
            float swayx=30*Mathf.Cos((Time.time-timez)*2);
            float swayy=5*Mathf.Sin((Time.time-timez)*4);
            rigidbody2D.velocity=new Vector2(-swayx,swayy);
        }
        // Setting hp to -1000 makes this block run once. Later steps fall to the else-if branch,
        // which tilts the body over and drifts the smoke toward the start point.
        if (hp<=0 && hp>-1000)
        {
            hp=-1000;
            RudeBear.Bear.GetComponent<RudeBear>().SaiyanOff();
            motion=3;
            // Reparenting keeps the smoke from following the body, which stops being kinematic and
            // is left to physics.
            smoke.transform.parent=Manager.manager.transform;
            smoke.GetComponent<ParticleSystem>().startLifetime=1;
            smoke.GetComponent<ParticleSystem>().renderer.material.color=new Color32(30,51,32,255);
            rigidbody2D.isKinematic=false;
            StopAllCoroutines();
        }
        else if (hp<=0)
        {
            smoke.transform.position+=(initialpos+new Vector3(0.2f,0,0)-smoke.transform.position)*0.02f;
            if (facingright)
            {
                transform.rotation=Quaternion.Slerp(transform.rotation,Quaternion.Euler(0,0,90),3*Time.deltaTime);
            }
            else
            {
                transform.rotation=Quaternion.Slerp(transform.rotation,Quaternion.Euler(0,0,-90),3*Time.deltaTime);
            }
        }
        else if (transform.position.x-RudeBear.Bear.transform.position.x<0)
        {
            facingright=true;
        }
        else
        {
            facingright=false;
        }
        // Once the player returns within 0.5 units of the boss's starting point, the -2000 marker
        // disables input and starts the final sequence exactly once.
        if (hp<=-1000 && hp>-1500 && Vector2.Distance(RudeBear.Bear.transform.position,initialpos)<0.5f)
        {
            hp=-2000;
            RudeBear.Bear.GetComponent<RudeBear>().inputallowed=false;
            (FindObjectOfType(typeof(Finalsequence)) as Finalsequence).Go2();
        }
        if (doingsomething==0)
        {
            if (facingright)
            {
                GetComponent<SpriteRenderer>().sprite=floatright;
            }
            else
            {
                GetComponent<SpriteRenderer>().sprite=floatleft;
            }
        }
    }
}
