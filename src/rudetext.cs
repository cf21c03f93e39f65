/*
 * Types a string at one character per 0.03 s, holds it 1.5 s, then increments the bear's
 * textsequence to advance its dialogue.
 */
using UnityEngine;
using System.Collections;

public class rudetext : MonoBehaviour {
	public IEnumerator TypeText (string Chosenstring)
	{
		GetComponent<TextMesh>().text = string.Empty;
		foreach (char letter in Chosenstring.ToCharArray()) {
			GetComponent<TextMesh>().text += letter;
		
			yield return new WaitForSeconds (.03f);
		}
		yield return new WaitForSeconds (1.5f);
		RudeBear.Bear.GetComponent<RudeBear> ().textsequence++;
	}
	/// <summary>
	/// Starts the typing coroutine on this component for callers.
	/// </summary>
	public void Starttypetext (string chosenstring)
	{
		StartCoroutine (TypeText (chosenstring));
	}


}
