/*
 * Hides stars from the top down as the race clock passes each requirement's time. With times 60,
 * 45 and 30, star 2 hides at 30 s, star 1 at 45 and star 0 at 60.
 */
using UnityEngine;

public class StarsShowTimeRace : MonoBehaviour {

	public TimeRaceManager checkTime;
	public GameObject[] stars = new GameObject[3];
	int countTarget = 2;

	void Start () {
	
	}

	void Update ()
	{

		if(countTarget >= 0 && checkTime.startRace)
		{
			if(checkTime.GetCurrentTime() >= Chapters.Instance.GetCurrentRace().starsReqirements[countTarget].time)
			{
				countTarget--;
			}
			for(int i = 2; i>countTarget; i--)
			{
				stars[Mathf.Clamp(i,0,2)].SetActive(false);
			}
		}
	}
}
