/*
 * Alternates the two light objects, starting at once and switching every interval seconds;
 * interval is read only when Start schedules the repeat.
 */
using UnityEngine;

public class BlinkPoliceLight : MonoBehaviour {

	public GameObject red;
	public GameObject blue;

	public float interval = 0.3f;

	void Start () {
		InvokeRepeating("Blink",0,interval);
	}

	void Blink ()
	{
		if(!red.active)
		{
			red.SetActive(true);
			blue.SetActive(false);
		}
		else
		{
			red.SetActive(false);
			blue.SetActive(true);
		}
	}

}
