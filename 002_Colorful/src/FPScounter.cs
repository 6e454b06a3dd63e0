/*
 * Averages per-frame rates over each frequency-second window in a coroutine and exposes the
 * floored result through GetFPS. The singleton instance is created on first access.
 */
using UnityEngine;
using System.Collections;

public class FPScounter : MonoBehaviour {
	private static FPScounter instance;
	public static FPScounter Instance {
		get {
			if (instance == null)
			{
				GameObject go = new GameObject("FPScounter");
				instance = go.AddComponent<FPScounter>();
			}
			return FPScounter.instance;
		}
	}
	public FPScounter() {
		if (instance != null) {
			return;
		}
		
		instance = this;
	}
	
	private float accum = 0f;
	private int frames = 0;

	public float frequency = 0.5f;
	private float  fps = 30;
	
	

	void Start() {
		StartCoroutine(FPS());
	}
	public int GetFPS () {
		return Mathf.FloorToInt(fps);
	}
	void Update() {
		// With timeScale 1 and 0.02-second frames, each frame adds 50, so the window's average
		// reads 50.
		accum += Time.timeScale/Time.deltaTime;
		++ frames;
	}
	
	IEnumerator FPS() {
		for(;;) {


			if (frames > 0) {
				fps = accum / frames;
			}
			accum = 0;
			frames = 0;

			yield return new WaitForSeconds(frequency);
		}
	}
}
