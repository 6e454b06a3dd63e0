/*
 * Plays the shared ClickSound instance's sound whenever ClickSoundPlay is called.
 */
using UnityEngine;

public class ClickSoundOnScene : MonoBehaviour {
	
	public ClickSoundOnScene() {}
	public void ClickSoundPlay () {
		
		ClickSound.Instance.PlaySound ();
	
	}
}
