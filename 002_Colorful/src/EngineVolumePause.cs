using UnityEngine;

public class EngineVolumePause : MonoBehaviour {

	RCC_CarControllerV3 player;

	// Use this for initialization
	void Start () {
		player = GameManager.Instance.player;
	}
	
	// Update is called once per frame
	void Update () {
		if(GameManager.Instance.pause)
		{
			player.engineSoundOn.volume = Mathf.Lerp(player.engineSoundOn.volume, 0f, 0.15f);
			player.engineSoundOff.volume = Mathf.Lerp(player.engineSoundOff.volume, 0f, 0.15f);
			player.engineSoundIdle.volume = Mathf.Lerp(player.engineSoundIdle.volume, 0f, 0.15f);
		}
	}
}
