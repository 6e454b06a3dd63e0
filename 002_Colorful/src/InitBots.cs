/*
 * Spawns three different bot prefabs at the posX positions, turned 180 degrees around y.
 */
using UnityEngine;

public class InitBots : MonoBehaviour {
	public GameObject[] botPrefab;
	public float[] posX;

	Rigidbody rb;
	int index1 = -1;
	int index2 = -1;

	void Awake () {

		for (int i = 0; i < 3; i++) {
			// Drawn indices run from 1 to Length - 2; with 6 prefabs, draws of 2, 2 and 3 become
			// 2, then 3, then 1 after stepping down past the taken indices.
			int indexBot = UnityEngine.Random.Range (1, (botPrefab.Length - 1));
			if (i == 0) {
				index1 = indexBot;
			} else if (i == 1) {
				if (indexBot == index1)
					indexBot += 1;
				index2 = indexBot;
			} else while (indexBot == index1 || indexBot == index2)
				indexBot -= 1;
			GameObject go = Instantiate (botPrefab [indexBot]);
			rb = go.GetComponent<Rigidbody> ();
			rb.transform.rotation = Quaternion.Euler (0f, 180f, 0f);
			rb.transform.position = new Vector3 (posX [i], 1f, 71.41f);
		}
	}
}
