/*
 * Works out the player's place among four cars from their z positions.
 */
using UnityEngine;

public class CheckPlace : MonoBehaviour {
	private Transform player;
	public Transform[] enemy;
	public int currentPlace = 1;

	void Start () {
		
		player = GameManager.Instance.player.transform;	
		RCC_AICarController[] allEnemies = FindObjectsOfType (typeof(RCC_AICarController)) as RCC_AICarController[];
		for (int i = 0; i < allEnemies.Length; i++) {
			enemy [i] = allEnemies [i].transform;
		}
	}

	void Update () {
		if (!GameManager.Instance.endRace) {
			// Place starts at 4 and drops by one for each of the first three enemies with a
			// greater z, so two enemies ahead give place 2.
			int playerPosition = 4;
			for (int i = 0; i < 3; i++) {
				if (player.position.z < enemy [i].position.z) {
					playerPosition--;
				}
			}
			currentPlace = playerPosition;
		}
	}
}
