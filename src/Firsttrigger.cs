/*
 * Plays the opening dialogue when the bear first enters this trigger, then releases the fairy. It
 * uses the same counter scheme as the other text scripts: -1 is idle, even values start typing a
 * line and step to odd, and TypeText steps to the next even value after the line and 1.5 s. Six
 * lines run from 0 to 10, and at 12 it clears Fairy.fairy.start so the fairy begins following the
 * bear.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Firsttrigger : MonoBehaviour {
    public GameObject Crypttext;
    bool triggered;
    public int textsequence;
    void Start () {
        triggered = false;
        // The text stays hidden until the first line starts.
        Crypttext.renderer.enabled = false;
        textsequence = -1;
    }
    void OnTriggerEnter2D(Collider2D Hit) {
        // triggered limits this to the bear's first entry.
        if (triggered == false && Hit.gameObject == RudeBear.Bear) {
            triggered = true;
            Activate();
        }
    }
    public void Activate() {
        textsequence = 0;
    }
    /// <summary>
    /// Clears the text and types one character every 0.03 s.
    /// </summary>
    public IEnumerator TypeText(string Chosenstring) {
        Crypttext.GetComponent<TextMesh>().text = string.Empty;
        foreach (char letter in Chosenstring.ToCharArray()) {
            Crypttext.GetComponent<TextMesh>().text += letter;
            yield return new WaitForSeconds(.03f);
        }
        yield return new WaitForSeconds(1.5f);
        textsequence++;
    }
    void FixedUpdate() {
        if (textsequence == 0) {
            textsequence++;
            string[] texts = new string[] { "Ah, Rude Bear, you're up!"};
            StartCoroutine(TypeText(texts[UnityEngine.Random.Range(0, texts.Length)]));
            Crypttext.renderer.enabled = true;
        }
        else if (textsequence == 2) {
            textsequence++;
            string[] texts = new string[] { "It's time to defeat the wizard!"};
            StartCoroutine(TypeText(texts[UnityEngine.Random.Range(0, texts.Length)]));
            Crypttext.renderer.enabled = true;
        }
        else if (textsequence == 4) {
            textsequence++;
            string[] texts = new string[] { "His castle is linked to the tombs\n of all the bears in the world!"};
            StartCoroutine(TypeText(texts[UnityEngine.Random.Range(0, texts.Length)]));
            Crypttext.renderer.enabled = true;
        }
        else if (textsequence == 6) {
            textsequence++;
            string[] texts = new string[] { "So only one person on the planet can beat him!"};
            StartCoroutine(TypeText(texts[UnityEngine.Random.Range(0, texts.Length)]));
            Crypttext.renderer.enabled = true;
        }
        else if (textsequence == 8) {
            textsequence++;
            string[] texts = new string[] { "After that there's nothing left to do!"};
            StartCoroutine(TypeText(texts[UnityEngine.Random.Range(0, texts.Length)]));
            Crypttext.renderer.enabled = true;
        }
        else if (textsequence == 10) {
            textsequence++;
            string[] texts = new string[] { "Let's be the first!"};
            StartCoroutine(TypeText(texts[UnityEngine.Random.Range(0, texts.Length)]));
            Crypttext.renderer.enabled = true;
        }
        else if (textsequence == 12) {
            // textsequence stays at 12, so these two lines repeat on every fixed step, setting the
            // same values again.
            Fairy.fairy.start = false;
            Crypttext.renderer.enabled = false;
        }
    }
}
