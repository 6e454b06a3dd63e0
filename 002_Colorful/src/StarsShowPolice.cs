/*
 * Hides the three star objects one at a time, highest first, as the race timer passes each star's
 * pursuitTime, checking requirement 2, then 1, then 0.
 */
using UnityEngine;

public class StarsShowPolice : MonoBehaviour {

	public TimeRaceManager controller;
	public GameObject[] stars = new GameObject[3];
	int countTarget = 2;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (countTarget >= 0) {
			if (controller.GetCurrentTime () > Chapters.Instance.GetCurrentRace ().starsReqirements [countTarget].pursuitTime){
				countTarget--;
			}
	
			switch (countTarget) {
			case 1:
				stars [2].SetActive (false);
				break;
			case 0:
				stars [1].SetActive (false);
				break;
			case -1:
				stars [0].SetActive (false);
				break;
			}
		}
	}
}
