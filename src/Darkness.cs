/*
 * Dims the attached light as the player climbs. Above a set height it switches to a random
 * flicker.
 */
using UnityEngine;

public class Darkness : MonoBehaviour
{
    int counter;
    void Start()
    {
        counter=0;
    }
    void FixedUpdate()
    {
        if (RudeBear.Bear!=null)
        {
            float height=RudeBear.Bear.transform.position.y;
            if (height<181)
            {
                GetComponent<Light>().intensity=0.36f;
            }
            else if (height<260)
            {
                // Fades linearly between heights 181 and 260. For example, at height 220 the
                // intensity is 0.36 - 0.3*39/100 ≈ 0.243.
                GetComponent<Light>().intensity=0.36f-0.3f*(height-181)/100;
            }
            else
            {
                // counter ticks up once per step and changes the light at 5, 13, 17 and 24.
                // Jumping to random values produces bright and dark flashes, and negative jumps of
                // 50 to 300 steps create the pauses between bursts.
                counter++;
                if (counter==5)
                {
                    GetComponent<Light>().intensity=0.36f;
                    counter=Random.Range(6,10);
                }
                else if (counter==13)
                {
                    GetComponent<Light>().intensity=0.06f;
                    if (Random.Range(0,2)==1)
                    {
                        // On a coin flip the burst ends here. Otherwise counting resumes from 13
                        // and reaches the second flash at 17.
                        counter=Random.Range(-300,-50);
                    }
                }
                else if (counter==17)
                {
                    GetComponent<Light>().intensity=0.36f;
                    counter=Random.Range(18,23);
                }
                else if (counter==24)
                {
                    GetComponent<Light>().intensity=0.06f;
                    counter=Random.Range(-300,-200);
                }
            }
        }
    }
}
