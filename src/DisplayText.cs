/*
 * Drives a gate guard's dialogue as a state machine in textsequence, advanced by Update. It also
 * decides whether the gate may open, using a 30 s cooldown saved in PlayerPrefs. Even states wait
 * for the player to come within 10 units horizontally, and each one then starts TypeText. TypeText
 * types the line and raises textsequence when it finishes, which moves the machine on from the odd
 * states. State 4 runs TryOpenGate, which either starts the Manager's LoadCorpses coroutine or
 * jumps straight to 7 with allowedin set to -1. GameLoaded also jumps to 7 and sets allowedin from
 * its argument.
 */
using UnityEngine;
using System.Collections;
using System;

public class DisplayText : MonoBehaviour
{
    public GameObject Text,Gate;
    int textsequence;
    float waittime;
    /// <summary>
    /// 1 means the gate may open, 0 means loading failed, and -1 means the cooldown has not yet
    /// passed.
    /// </summary>
    int allowedin;
    float secondsremaining;
    bool openinggate,gameover;
    void Start()
    {
        Text.renderer.enabled=false;
        textsequence=0;
        waittime=30;
        allowedin=0;
        secondsremaining=waittime;
        openinggate=false;
        gameover=false;
    }
    /// <summary>
    /// Jumps to state 7 so the guard's next reply reflects the load result.
    /// </summary>
    public void GameLoaded(bool success)
    {
        if (success==true)
        {
            allowedin=1;
        }
        else
        {
            allowedin=0;
        }
        textsequence=7;
    }
    void TryOpenGate()
    {
        // The last opening time is stored as a UTC string. With no stored time the gate is free to
        // open.
        string lastopen=PlayerPrefs.GetString("Lastopen",string.Empty);
        bool open=true;
        if (lastopen!=string.Empty)
        {
            DateTime lasttime=DateTime.Parse(lastopen);
            // For example, a gate opened 12 s ago leaves 30 - 12 = 18 s, so open becomes false and
            // the jammed message is used.
            secondsremaining=(float)(lasttime.AddSeconds(waittime)-DateTime.UtcNow).TotalSeconds;
            print(Mathf.CeilToInt(secondsremaining)+" seconds remain");
            if (secondsremaining>0)
            {
                open=false;
            }
        }
        if (open==true)
        {
            StartCoroutine(Manager.manager.GetComponent<Manager>().LoadCorpses(this.gameObject));
        }
        else
        {
            allowedin=-1;
            textsequence=7;
        }
    }
    IEnumerator OpenGate()
    {
        openinggate=true;
        yield return new WaitForSeconds(1);
        // The timestamp is written only after the one-second opening coroutine has run, and
        // PlayerPrefs.Save then persists it.
        PlayerPrefs.SetString("Lastopen",DateTime.UtcNow.ToString());
        openinggate=false;
        PlayerPrefs.Save();
    }
    /// <summary>
    /// The increment at the end is what moves an odd state on to the next even one, 1.5 s after the
    /// last letter.
    /// </summary>
    public IEnumerator TypeText(string Chosenstring)
    {
        Text.GetComponent<TextMesh>().text=string.Empty;
        foreach (char letter in Chosenstring.ToCharArray())
        {
            Text.GetComponent<TextMesh>().text+=letter;
            yield return new WaitForSeconds(0.03f);
        }
        yield return new WaitForSeconds(1.5f);
        textsequence++;
    }
    void FixedUpdate()
    {
        if (openinggate==true)
        {
            // The gate eases 10% per step toward y = 0.51 only while OpenGate is running.
            Gate.transform.position+=new Vector3(0,(0.51f-Gate.transform.position.y)*0.1f,0);
        }
    }
    void Update()
    {
        if (name=="GateGuard")
        {
            if (textsequence==0)
            {
                if (Mathf.Abs(RudeBear.Bear.transform.position.x-transform.position.x)<10)
                {
                    textsequence++;
                    // Reaching state 1 stops this branch from running again while TypeText is
                    // typing.
                    string[] lines=new string[7];
                    lines[0]="Where've you been, Rude Bear?";
                    lines[1]="Oh, hey Rude Bear. I didn't see you leave!";
                    lines[2]="Hey Rude Bear, when did you leave the tower?";
                    lines[3]="Oh, Rude Bear, you're alright?";
                    lines[4]="I'm glad you're okay; I was worried for you!";
                    lines[5]="Ah, Rude Bear, we meet again.";
                    lines[6]="Hey, Rude Bear. I've been waiting for you!";
                    StartCoroutine(TypeText(lines[UnityEngine.Random.Range(0,lines.Length)]));
                    Text.renderer.enabled=true;
                }
            }
            else if (textsequence==2)
            {
                if (Mathf.Abs(RudeBear.Bear.transform.position.x-transform.position.x)<10)
                {
                    textsequence++;
                    string[] lines=new string[11];
                    lines[0]="How do you keep doing that?";
                    lines[1]="Deja Vu...";
                    lines[2]="Is there a secret entrance or something?";
                    lines[3]=".. I must've passed out!";
                    lines[4]="How did I not notice you?";
                    lines[5]="It smells pretty awful in there.";
                    lines[6]="There's something different about you.";
                    lines[7]="Oh well!";
                    lines[8]="Sounds like you're a bit of a wizard yourself.";
                    lines[9]="Seriously, how did you get past me?";
                    lines[10]="I've seen some strange things today...";
                    StartCoroutine(TypeText(lines[UnityEngine.Random.Range(0,lines.Length)]));
                    Text.renderer.enabled=true;
                }
                else
                {
                    Text.renderer.enabled=false;
                }
            }
            else if (textsequence==4)
            {
                textsequence++;
                // State 4 does not wait for distance, so it calls TryOpenGate on the very next
                // Update after being entered.
                TryOpenGate();
            }
            else if (textsequence==7)
            {
                if (Mathf.Abs(RudeBear.Bear.transform.position.x-transform.position.x)<10)
                {
                    textsequence++;
                    if (allowedin==-1)
                    {
                        print("Huh?");
                        // Rounds the remaining cooldown up, so 17.2 s is shown as 18.
                        StartCoroutine(TypeText("The gate's jammed! It'll be fixed in about "+Mathf.Ceil(secondsremaining)+" seconds.\nCome back in a bit!"));
                    }
                    else if (allowedin==0)
                    {
                        StartCoroutine(TypeText("Unfortunately I can't get a connection to the gate! Is your internet down?"));
                    }
                    else
                    {
                        string[] lines=new string[6];
                        lines[0]="I'll open the gate! Good luck!";
                        lines[1]="Alright, I'm opening the gate again!";
                        lines[2]="Alright, you're good to go! I'll open the gate!";
                        lines[3]="I'll open the gate! Godspeed Rude Bear!";
                        lines[4]="Opening the gate! I hope everything goes alright!";
                        lines[5]="Opening the gate! See you in a bit!";
                        StartCoroutine(TypeText(lines[UnityEngine.Random.Range(0,lines.Length)]));
                    }
                    Text.renderer.enabled=true;
                }
                else
                {
                    Text.renderer.enabled=false;
                }
            }
            else if (textsequence==9)
            {
                if (Mathf.Abs(RudeBear.Bear.transform.position.x-transform.position.x)<10)
                {
                    if (allowedin==1)
                    {
                        textsequence++;
                        StartCoroutine(OpenGate());
                        Text.renderer.enabled=true;
                    }
                    else if (gameover==true)
                    {
                        textsequence++;
                        string[] lines=new string[1];
                        lines[0]="The game is over forever now! There was only one wizard to beat!";
                        StartCoroutine(TypeText(lines[UnityEngine.Random.Range(0,lines.Length)]));
                        Text.renderer.enabled=true;
                    }
                }
                else
                {
                    Text.renderer.enabled=false;
                    // Walking away while at state 9 sends the machine back to 4, so the cooldown
                    // check runs again straight away.
                    textsequence=4;
                }
            }
        }
    }
}
