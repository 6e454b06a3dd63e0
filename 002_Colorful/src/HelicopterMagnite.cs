/*
 * Grows and shrinks the magnite transform's Y scale: StartCatch extends it toward its starting
 * height, EndCatch retracts it toward a tenth of that height, and it begins retracted.
 */
using UnityEngine;

public class HelicopterMagnite : MonoBehaviour
{
	public Transform magnite;
	float defScale;
	bool hide = true;

	void EndCatch()
	{
		hide = true;
	}

	void StartCatch()
	{
		hide = false;
	}

	void Start()
	{
		defScale = magnite.localScale.y;
	}

	// Update is called once per frame
	void Update()
	{
		// Retracting eases at rate 1 and extending at rate 2, so the magnite shows faster than it
		// hides.
		if (hide)
			magnite.localScale = Vector3.Lerp (magnite.localScale, new Vector3 (magnite.localScale.x, defScale / 10, magnite.localScale.z), 1 * Time.deltaTime);
		else
			magnite.localScale = Vector3.Lerp (magnite.localScale, new Vector3 (magnite.localScale.x, defScale, magnite.localScale.z), 2 * Time.deltaTime);
	}
}
