using UnityEngine;

/// <summary>
/// On each enable, shows hidePlane only when the current car is FlipFlop or Formula_One and hides
/// it otherwise.
/// </summary>
public class UIDisableBodyColor : MonoBehaviour {

    public GameObject hidePlane;
	
	void OnEnable () {
	    if(CarManager.Instance.currentCar == CarManager.PlayerCar.FlipFlop || CarManager.Instance.currentCar == CarManager.PlayerCar.Formula_One)
	    {
	        hidePlane.SetActive(true);
	    }
	    else
	    {
            hidePlane.SetActive(false);
	    }
	}
}
