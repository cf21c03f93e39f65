/*
 * Runs the ending as a chain of typed lines on Endtext, driven by textsequence: even values start
 * a line and step to odd, and TypeText steps to the next even value after a 2.5 s pause. The bear
 * entering the trigger starts it once and blocks input. Lines cue the Wizard and BadBear. At 10
 * the music changes and the chain halts at 11 until Go2 resumes it at 12 and starts Manager's
 * SaveSwitch coroutine; 16 triggers the fade.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Finalsequence : MonoBehaviour {
    public GameObject Endtext;
    int textsequence;
    public AudioClip clip;
    bool activated;
	void Start () {
        activated = false;
        textsequence = -1;
	}
    void OnTriggerEnter2D(Collider2D Hit) {
        // activated stops later entries from restarting the sequence.
        if (activated == false && Hit.gameObject == RudeBear.Bear) {
            RudeBear.Bear.GetComponent<RudeBear>().inputallowed = false;
            activated = true;
            Go();
        }
    }
    public void Go() {
        textsequence = 0;
    }
    /// <summary>
    /// Resumes at 12, a value the first part never reaches on its own because step 10 starts no
    /// TypeText.
    /// </summary>
    public void Go2() {
        textsequence = 12;
        StartCoroutine(Manager.manager.GetComponent<Manager>().SaveSwitch(14));
    }
    /// <summary>
    /// Clears Endtext and types one character every 0.03 s.
    /// </summary>
    public IEnumerator TypeText(string Chosenstring) {
        Endtext.GetComponent<TextMesh>().text = string.Empty;
        foreach (char letter in Chosenstring.ToCharArray()) {
            Endtext.GetComponent<TextMesh>().text += letter;
            yield return new WaitForSeconds(.03f);
        }
        yield return new WaitForSeconds(2.5f);
        textsequence++;
    }
    void FixedUpdate() {
        if (textsequence != -1) {
            if (textsequence == 0) {
                textsequence++;
                string[] texts = new string[] { "How can this be?" };
                StartCoroutine(TypeText(texts[UnityEngine.Random.Range(0, texts.Length)]));
                Endtext.renderer.enabled = true;
            }
            else if (textsequence == 2) {
                textsequence++;
                string[] texts = new string[] { "This is.. Rude Bear." };
                StartCoroutine(TypeText(texts[UnityEngine.Random.Range(0, texts.Length)]));
                Endtext.renderer.enabled = true;
            }

            else if (textsequence == 4) {
                Wizard.wizard.GetComponent<Wizard>().Turnleft();
                textsequence++;
                string[] texts = new string[] { "Then you must be.." };
                StartCoroutine(TypeText(texts[UnityEngine.Random.Range(0, texts.Length)]));
                Endtext.renderer.enabled = true;
            }
            else if (textsequence == 6) {
                BadBear.badbear.GetComponent<BadBear>().Transformtime();
                Wizard.wizard.GetComponent<Wizard>().Turnleft();
                textsequence++;
                string[] texts = new string[] { ".. I see now. The prophecy was true." };
                StartCoroutine(TypeText(texts[UnityEngine.Random.Range(0, texts.Length)]));
                Endtext.renderer.enabled = true;
            }
            else if (textsequence == 8) {
                Wizard.wizard.GetComponent<Wizard>().Turnleft();
                textsequence++;
                string[] texts = new string[] { "I must leave. I value my existence too much." };
                StartCoroutine(TypeText(texts[UnityEngine.Random.Range(0, texts.Length)]));
                Endtext.renderer.enabled = true;
            }
            else if (textsequence == 10) {
                // No TypeText is started here, so textsequence stays at 11 until Go2.
                textsequence++;
                Wizard.wizard.GetComponent<Wizard>().GoFairy();
                Endtext.renderer.enabled = false;
                Camera.main.GetComponent<AudioSource>().clip = clip;
                Camera.main.GetComponent<AudioSource>().Play();
            }
            else if (textsequence == 12) {
                // Removing the bear's Rigidbody2D takes it out of the physics simulation from here
                // on; the text is shifted 20 units right for the second part.
                Destroy(RudeBear.Bear.rigidbody2D);
                textsequence++;
                Endtext.transform.position += new Vector3(20, 0, 0);
                string[] texts = new string[] { "It's good to be home." };
                StartCoroutine(TypeText(texts[UnityEngine.Random.Range(0, texts.Length)]));
                Endtext.renderer.enabled = true;
            }
            else if (textsequence == 14) {
                textsequence++;
                string[] texts = new string[] { "In my tower." };
                StartCoroutine(TypeText(texts[UnityEngine.Random.Range(0, texts.Length)]));
                Endtext.renderer.enabled = true;
            }
            else if (textsequence == 16) {
                (FindObjectOfType(typeof(fade)) as fade).Go();
                // textsequence is not advanced at 16, so this branch and the fade call above it
                // repeat on every fixed step.
                Endtext.renderer.enabled = false;
            }
        }
    }
}
