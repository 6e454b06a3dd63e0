/*
 * Tracks how far the player has driven toward -z since Start and shows it as thousands and
 * hundredths, so 2345 units reads "2.34"; the text freezes when the race ends but distance keeps
 * updating.
 */
using UnityEngine;
using UnityEngine.UI;

public class DistancePlayer : MonoBehaviour {

	RCC_CarControllerV3 player;

	float startPosZ;

	[HideInInspector]
	public float distance;
	public Text distanceText;

	// Use this for initialization
	void Start () {
		player = GameManager.Instance.player;
		startPosZ = player.transform.position.z;
	}
	
	// Update is called once per frame
	void Update () {
		if(distanceText != null && !GameManager.Instance.endRace)
			distanceText.text = string.Format("{0}.{1:00}", Mathf.Floor((startPosZ - player.transform.position.z)/1000), Mathf.Floor(((startPosZ - player.transform.position.z)/10)%100));
		distance = startPosZ - player.transform.position.z;
	}
}
