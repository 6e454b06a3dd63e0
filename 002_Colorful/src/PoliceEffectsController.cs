/*
 * Fades a CanvasGroup overlay in, to an alpha of 1 minus valueChase, while the pursuit's
 * valueChase is below 0.5, and fades it out otherwise.
 */
using UnityEngine;

public class PoliceEffectsController : MonoBehaviour 
{
	public PoliceModeController policeController;
	CanvasGroup FX;

	void Start()
	{
		FX = GetComponent<CanvasGroup> ();
		FX.alpha = 0;
	}

	void Update()
	{
		if (policeController.enabled) {
			if (policeController.valueChase < 0.5f) {
				FX.alpha = Mathf.Lerp (FX.alpha, 1 - policeController.valueChase, 15 * Time.deltaTime);
			} else {
				FX.alpha = Mathf.Lerp (FX.alpha, 0, 15 * Time.deltaTime);
			}
		}
	}
}
