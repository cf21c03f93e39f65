/*
 * After Go, types the wizard's three lines in turn and then sets the wizard to stage 2; while the
 * wizard's ffs flag is set it hides the text instead.
 */
using UnityEngine;
using System.Collections;

public class Wiztext : MonoBehaviour {
	/// <summary>
	/// -1 means idle; even values 0, 2 and 4 start a line, 6 ends the talk, and odd values mean a
	/// line is still typing or holding.
	/// </summary>
	int textsequence;
	GameObject wizard;
	// Use this for initialization
	void Start () {
		textsequence = -1;
	}
	public void Go (GameObject waswiz)
	{
		wizard = waswiz;
	
		textsequence = 0;
	}
	
	/// <summary>
	/// Adds one character every 0.03 s, then holds 1.5 s, so a 30-character line takes about 2.4 s
	/// before textsequence becomes even again.
	/// </summary>
	public IEnumerator TypeText (string Chosenstring)
	{
		GetComponent<TextMesh>().text = string.Empty;
		foreach (char letter in Chosenstring.ToCharArray()) {
			GetComponent<TextMesh>().text += letter;
		
			yield return new WaitForSeconds (.03f);
		}
		yield return new WaitForSeconds (1.5f);
		textsequence++;
	}
	
	void FixedUpdate () {
		if (textsequence != -1) {
			if (!wizard.GetComponent<Wizard>().ffs){
				if (textsequence==0)
				{
					// Made odd before the coroutine starts, so the next fixed step does not start
					// the same line again.
					textsequence++;
					string[] words = {"Rude Bear, don't be so foolhardy."};
					StartCoroutine(TypeText(words[Random.Range(0,words.Length)]));
					renderer.enabled=true;
				}
				else
				{
					if (textsequence==2)
					{
						textsequence++;
						string[] words = {"You simply cannot defeat me."};
						StartCoroutine(TypeText(words[Random.Range(0,words.Length)]));
						renderer.enabled=true;
					}
					else
					{
						if (textsequence==4)
						{
							textsequence++;
							string[] words = {"You don't have the power."};
							StartCoroutine(TypeText(words[Random.Range(0,words.Length)]));
							renderer.enabled=true;
						}
						else
						{
							if (textsequence==6)
							{
								textsequence++;
								renderer.enabled=false;
								wizard.GetComponent<Wizard>().stage=2;
							}
						}
					}
				}
			} else {
				renderer.enabled=false;
			}
		}
	}
}
