/*
 * Draws a "Time" slider and writes its value, from 0.02 to 1, into Time.timeScale on every GUI
 * pass.
 */
using UnityEngine;

public class RainGUI : MonoBehaviour {
	float currentTime = 1f;
	void Start () {
	
	}
	
	void OnGUI() {
		GUI.Label(new Rect (15,30,120,35),"Time");
		currentTime = GUI.HorizontalSlider (new Rect (50, 37, 120, 15), currentTime, 0.02f, 1.0f);
		
		Time.timeScale = currentTime;
	}
}
