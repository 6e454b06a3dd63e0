/*
 * Counts frames in Update and, once a second through InvokeRepeating, shows the previous second's
 * count in the top-left corner.
 */
using UnityEngine;

public class FPS : MonoBehaviour {
	float fps = 0.0f;
	float frames = 0;
	GUIStyle guiStyleHeader = new GUIStyle();
	// Use this for initialization
	void Start () {
		
		guiStyleHeader.fontSize = 14;
		guiStyleHeader.normal.textColor = new Color(1,1,1);
		
		InvokeRepeating ("UpdateFPS", 0, 1);
	}

	void UpdateFPS() {
		fps = frames;
		frames = 0;
	}
	
	void OnGUI() {
		GUI.Label(new Rect(1, 1, 30, 30), "" + (int)fps, guiStyleHeader);
	}
	
	void Update () {
		frames ++;
	}
}
