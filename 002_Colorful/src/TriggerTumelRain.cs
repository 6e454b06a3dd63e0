/*
 * Turns rain off at a tunnel entrance trigger and back on at the exit. Does nothing if the scene
 * has no RainSpeed.
 */
using UnityEngine;

public class TriggerTumelRain : MonoBehaviour
{
	public bool entranceTunel;

	private void OnTriggerEnter(Collider other)
	{
		RainSpeed rainSpeed = UnityEngine.Object.FindObjectOfType(typeof(RainSpeed)) as RainSpeed;
		if (!rainSpeed)
		{
			return;
		}
		if (entranceTunel)
		{
			rainSpeed.DisableRain();
		}
		else
		{
			rainSpeed.EnableRain();
		}
	}
}
