/*
 * Shows the fairy's four lines one after another and then hands control to Psychofairy.
 * textsequence is -1 until Activate sets it to 0. Each even value starts typing a line and moves
 * to the next odd value, and TypeText moves it on to the next even value after the line and a 1.5
 * s pause.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Fairytext : MonoBehaviour {
    public int textsequence;
    void Start () {
        textsequence = -1;
	}
    public void Activate() {
        textsequence = 0;
    }
    /// <summary>
    /// Types one character every 0.03 s into the TextMesh, replacing any earlier text.
    /// </summary>
    public IEnumerator TypeText(string Chosenstring) {
        GetComponent<TextMesh>().text = string.Empty;
        foreach (char letter in Chosenstring.ToCharArray()) {
            GetComponent<TextMesh>().text += letter;
            yield return new WaitForSeconds(.03f);
        }
        yield return new WaitForSeconds(1.5f);
        textsequence++;
    }
    void FixedUpdate() {
        if (textsequence == 0) {
            textsequence++;
            string[] texts = new string[] { "You have my deepest gratitude, Rude Bear."};
            // Random.Range with integer bounds excludes the upper bound, so a one-element array
            // always yields index 0.
            StartCoroutine(TypeText(texts[UnityEngine.Random.Range(0, texts.Length)]));
            renderer.enabled = true;
        }
        else if (textsequence == 2) {
            textsequence++;
            string[] texts = new string[] { "I would never have gotten this far without you."};
            StartCoroutine(TypeText(texts[UnityEngine.Random.Range(0, texts.Length)]));
            renderer.enabled = true;
        }
        else if (textsequence == 4) {
            textsequence++;
            string[] texts = new string[] { "But I'm afraid you've come far enough."};
            StartCoroutine(TypeText(texts[UnityEngine.Random.Range(0, texts.Length)]));
            renderer.enabled = true;
        }
        else if (textsequence == 6) {
            textsequence++;
            string[] texts = new string[] { "Your journey ends here."};
            StartCoroutine(TypeText(texts[UnityEngine.Random.Range(0, texts.Length)]));
            renderer.enabled = true;
        }
        else if (textsequence == 8) {
            // Advancing to 9 leaves no matching branch, so this hand-off runs once.
            textsequence++;
            renderer.enabled = false;
            Fairy.fairy.enabled = false;
            Fairy.fairy.GetComponent<Psychofairy>().ITSKILLINGTIME();
        }
    }
}
