/*
 * Once Go is called, fades a full-screen white GUITexture in and then reloads scene 0.
 */
using UnityEngine;

public class fade : MonoBehaviour {
	bool go;
	// Use this for initialization
	void Start () {
		go = false;
		guiTexture.enabled = false;
		guiTexture.color = new Color32(255,255,255,0);
	}
	public void Go ()
	{
		guiTexture.pixelInset = new Rect(-Screen.width/2-1,Screen.height/2-1,Screen.width+2,Screen.height+2);
		go = true;
		guiTexture.enabled = true;
	}

	void FixedUpdate () {
		if (go) {
			// A Color32 alpha of 1 converts to 1/255, so full opacity and the reload come after
			// about 255 fixed steps.
			guiTexture.color=guiTexture.color+new Color32(0,0,0,1);
			if (guiTexture.color.a>=1) {
				Application.LoadLevel(0);
			}
		}
	}
}
