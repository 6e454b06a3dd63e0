/*
 * A nitro bar that empties over GameManager.timeUsingJump after each onUseJump event.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIBurnNitro : MonoBehaviour
{
	public Image nitroString;

	public RectTransform burnAnim;

	private float timeStart;

	private bool enableOut;

	private void OnEnable()
	{
		GameManager.onUseJump += StartBurnNitro;
	}

	private void Update()
	{
		if (GameManager.Instance.useJump)
		{
			// Fill drops linearly from 1 to 0. Below 0.1 the panel starts fading out, once per
			// burn.
			float fill = Mathf.Clamp01(1f - (Time.time - timeStart) / GameManager.Instance.timeUsingJump);
			if (fill < 0.1f && !enableOut)
			{
				base.transform.GetChild(0).GetComponent<FadeUI>().EnableOut();
				enableOut = true;
			}
			nitroString.fillAmount = fill;
			// The flame sits at the fill edge: bar x minus half the width plus width × fill. With
			// a bar at 0, width 200 and fill 0.5, it is at 0.
			burnAnim.anchoredPosition = new Vector2(nitroString.rectTransform.anchoredPosition.x - nitroString.rectTransform.sizeDelta.x / 2f + nitroString.rectTransform.sizeDelta.x * fill, burnAnim.anchoredPosition.y);
		}
	}

	private void StartBurnNitro()
	{
		base.transform.GetChild(0).gameObject.SetActive(value: true);
		timeStart = Time.time;
		enableOut = false;
	}

	private void OnDisable()
	{
		GameManager.onUseJump -= StartBurnNitro;
	}
}
