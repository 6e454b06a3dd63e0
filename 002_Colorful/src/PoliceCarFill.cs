/*
 * Spawns police car prefabs in timed steps. Each step waits its delay, then creates random prefabs
 * until the count reaches that step's countCar, and the component turns itself off after the last
 * step.
 */
using System;
using UnityEngine;

public class PoliceCarFill : MonoBehaviour 
{
	[Serializable]
	public class CountCar
	{
		public float delay = 20;
		public int countCar = 1;
	}

	public GameObject[] prefabsPoliceCar;
	public CountCar[] steps;
	float stepStartTime;
	float countCar;
	int currentCarOnRoad = 0;
	int currentStep = 0;

	void Start()
	{
		stepStartTime = Time.time;
		countCar = 0;
	}

	void ChangeStep()
	{
		// Cars from earlier steps are subtracted, so a step whose count is not higher than the
		// previous one spawns none.
		for (int i = 0; i < steps [currentStep].countCar - currentCarOnRoad; i++) {
			GameObject	car = Instantiate(prefabsPoliceCar [UnityEngine.Random.Range(0, prefabsPoliceCar.Length)]);	
		}
		currentCarOnRoad = steps [currentStep].countCar;
		currentStep++;
		if(currentStep == steps.Length)
			transform.GetComponent<PoliceCarFill>().enabled = false;
		stepStartTime = Time.time;
	}

	void Update()
	{
		if (Time.time - stepStartTime > steps [currentStep].delay) {
			ChangeStep ();
		}
	}
}
