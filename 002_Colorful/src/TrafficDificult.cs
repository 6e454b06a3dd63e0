/*
 * Raises or lowers how many child traffic cars are active, one step at a time. Each step has a
 * delay and a car fraction taken from the current race. The fraction is scaled by lane count, and
 * extra cars are spawned from prefabs when the target exceeds the pool.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TrafficDificult : MonoBehaviour
{
	[Serializable]
	public class Step
	{
		public float delay = 20f;

		public float procentCar = 0.5f;
	}

	public GameObject[] prefabsTrafficCar;

	public List<trafic> car = new List<trafic>();

	private int currentCarOnRoad;

	public int currentStep;

	private float lastStepTime;

	private float defCountCar;

	public Step[] steps;

	private int countLine;

	private void Start()
	{
		steps = Chapters.Instance.GetCurrentRace().stepsDificultTraffic;
		GetRoadLines roadLine = UnityEngine.Object.FindObjectOfType(typeof(GetRoadLines)) as GetRoadLines;
		countLine = roadLine.positionLineX.Length;
		for (int i = 0; i < steps.Length; i++)
		{
			// Rescales the fraction for the lane count. At 0.5 with 4 lanes it becomes 1 - 0.5 ×
			// 4/6 ≈ 0.667, and with 6 lanes it is unchanged.
			steps[i].procentCar = 1f + (steps[i].procentCar - 1f) * (float)countLine / 6f;
		}
		for (int j = 0; j < base.transform.childCount; j++)
		{
			car.Add(base.transform.GetChild(j).GetComponent<trafic>());
		}
		lastStepTime = Time.time;
		defCountCar = car.Count;
	}

	private void ChangeStep()
	{
		// The target count is based on the initial pool size, not the current one.
		currentCarOnRoad = (int)Mathf.Floor(defCountCar * steps[currentStep].procentCar);
		if (currentCarOnRoad > car.Count)
		{
			int count = car.Count;
			for (int j = 0; j < count; j++)
			{
				car[j].gameObject.SetActive(value: true);
			}
			int carsToAdd = currentCarOnRoad - count;
			for (int i = 0; i < carsToAdd; i++)
			{
				int index = car.Count;
				GameObject newCar = UnityEngine.Object.Instantiate(prefabsTrafficCar[UnityEngine.Random.Range(0, prefabsTrafficCar.Length)]);
				newCar.transform.SetParent(base.transform);
				// The new car copies the last car's x and y but keeps its prefab's z.
				newCar.transform.position = new Vector3(car[index - 1].transform.position.x, car[index - 1].transform.position.y, newCar.transform.position.z);
				car.Add(newCar.GetComponent<trafic>());
			}
		}
		else
		{
			for (int j = 0; j < currentCarOnRoad; j++)
			{
				car[j].gameObject.SetActive(value: true);
			}
			for (int k = currentCarOnRoad; k < car.Count; k++)
			{
				car[k].gameObject.SetActive(value: false);
			}
		}
		currentStep++;
		if (currentStep == steps.Length)
		{
			// Turns itself off after the last step so Update never indexes past steps.
			base.transform.GetComponent<TrafficDificult>().enabled = false;
		}
		lastStepTime = Time.time;
	}

	private void Update()
	{
		// Advances only while the target stays under 5 cars per lane (4 lanes: 20). Otherwise it
		// waits at this step.
		if (Time.time - lastStepTime > steps[currentStep].delay && defCountCar * steps[currentStep].procentCar < 40f * ((float)countLine / 8f))
		{
			ChangeStep();
		}
	}
}
