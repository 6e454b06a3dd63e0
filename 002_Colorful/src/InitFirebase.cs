/*
 * Initializes Firebase analytics when this object starts.
 */
using UnityEngine;

public class InitFirebase : MonoBehaviour {

	void Start () {
        FirebaseAnalytics.Init();
	}
	
	
	void Update () {
	
	}
}
