/*
 * Starts a test drive in DailyBonus mode with the Bugatti_Chiron as the current car, then restores
 * the player's own selection after 2 s of scaled game time.
 */
using UnityEngine;
using System.Collections;

public class SetTestDriveCar : MonoBehaviour {
	
	private CarManager.PlayerCar saveCar;

	void Awake ()
	{
		GameManager.Instance.currentGameMode = GameManager.GameMode.DailyBonus;
		saveCar = CarManager.Instance.currentCar;
		CarManager.Instance.currentCar = CarManager.PlayerCar.Bugatti_Chiron;
	    StartCoroutine(SetToDefault());
	}

	IEnumerator SetToDefault()
	{
	    yield return new WaitForSeconds(2f);
		CarManager.Instance.currentCar = saveCar;
	}

}
