/*
 * Toggles pause by setting the time scale to a tiny value rather than zero and flagging
 * GameManager; the exact value 0.0001 is what marks the paused state when toggling back.
 */
using UnityEngine;

public class ChangePause : MonoBehaviour {

	RCCWheelCamera wheelCam;

	void Start ()
	{
		SetPlayerOnTraffic playerCar = FindObjectOfType(typeof(SetPlayerOnTraffic)) as SetPlayerOnTraffic;
		wheelCam = playerCar.transform.GetComponentInChildren<RCCWheelCamera>();
	}

	public void ChangePauseGame ()
	{
		if(Time.timeScale == 0.0001f)
		{
			Time.timeScale = 1;
			GameManager.Instance.pause = false;
		}
		else
		{
			if(wheelCam.interier.active)
				wheelCam.transform.GetChild(0).SendMessage("ChangeCamera");
			
			Time.timeScale = 0.0001f;
			GameManager.Instance.pause = true;
		}
		
		ClickSound.Instance.PlaySound();
	}

}
