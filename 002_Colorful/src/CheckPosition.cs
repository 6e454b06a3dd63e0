/*
 * Labels positionText "1/2" while the object tagged "AI" has a greater z than the player, and
 * "2/2" otherwise, ties included.
 */
using UnityEngine;
using UnityEngine.UI;

public class CheckPosition : MonoBehaviour {
	private RCC_CarControllerV3 player;
	public Transform ai;
	public Text positionText;
	
	void Start () {
		player = GameManager.Instance.player;	
		ai = GameObject.FindGameObjectWithTag ("AI").transform;
	}

	void Update () {
		if (ai.position.z > player.transform.position.z)
			positionText.text = "1/2";
		else
			positionText.text = "2/2";
	}
}
