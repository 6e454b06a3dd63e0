/*
 * Floats a name tag over each bot, moving the uiRect entry at the same index as its target to that
 * target's screen position every frame. Each tag fades and shrinks with the bot's z gap to the
 * player, and is hidden once the bot is more than 2 units ahead. Names are drawn at random from
 * nameBot in Start.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.Advertisements;
using UnityEngine.Events;
using UnityEngine.Serialization;
using UnityEngine.SceneManagement;

public class BotTitle : MonoBehaviour {
	public Transform[] target;
	
	private Camera cam;
	public RectTransform[] uiRect;

	private float startRotationY;

	public enum nameBot {
		Etha,
		Kevin,
		Justin,
		Matthew,
		William,
		Christopher,
		Anthony,
		Ryan,
		Nicholas,
		David,
		Alex,
		James,
		Dillon,
		Brandon,
		Philip,
		Fred,
		Tyler,
		Caleb,
		Thomas,
	}

	void Start () {
		cam = FindObjectOfType<Camera> ();
		startRotationY = cam.transform.rotation.eulerAngles.y;
	
		for (int i = 0; i < uiRect.Length; i++) {
			// Scale is relative to a 1080-pixel-tall screen, so at 720 pixels the tags are drawn
			// at two thirds size.
			uiRect [i].localScale = new Vector3 (Screen.height / 1080f, Screen.height / 1080f, 1f); 
			Text uiClientNameText = uiRect [i].GetChild (1).GetComponent<Text> ();
			// Integer Random.Range excludes 19, so indices 0 to 18, all 19 names, are picked.
			uiClientNameText.text = ((nameBot)UnityEngine.Random.Range (0, 19)).ToString();
		}
	}

	void LateUpdate () {
		for (int i = 0; i < target.Length; i++) {
			Vector3 screenPos = cam.WorldToScreenPoint (target [i].position);
			uiRect [i].anchoredPosition = screenPos;
			Text uiClientNameText = uiRect [i].GetChild (1).GetComponent<Text> ();
			CanvasGroup curentCanvas = uiRect [i].GetComponent<CanvasGroup>();
			// Canvas alpha is 0.9 at zero gap and falls to a floor of 0.5 from a gap of 60 units,
			// since (60 + 15) / 150 clamps to 0.5.
			curentCanvas.alpha = 1f - Mathf.Clamp ((Mathf.Abs (target [i].position.z - GameManager.Instance.player.transform.position.z) + 15f) / 150f, 0f, 0.5f);
			if (target [i].position.z - 2f > GameManager.Instance.player.transform.position.z)
				curentCanvas.alpha = 0f;
			if (Mathf.Abs (target [i].position.z - GameManager.Instance.player.transform.position.z) > 56f)
				uiClientNameText.color = Color.Lerp (uiClientNameText.color, new Color (1f, 1f, 1f, 0f), 20f * Time.deltaTime);
			else
				uiClientNameText.color = Color.Lerp (uiClientNameText.color, new Color (1f, 1f, 1f, 1f), 20f * Time.deltaTime);
			// A gap of 75 gives 1 - 0.5 = 0.5 of the screen scale; from a gap of 90 the clamp
			// holds it at 0.4.
			float scaleProcent = Screen.height / 1080f * (1f - Mathf.Clamp ((Mathf.Abs (target [i].position.z - GameManager.Instance.player.transform.position.z) / 150f), 0f, 0.6f));
			uiRect[i].localScale = Vector3.one * scaleProcent; 
		}
	}
}
