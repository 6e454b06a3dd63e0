/*
 * Counts cars per lane, including inactive ones, and picks the emptiest lane for GetLine callers.
 */
using UnityEngine;

public class TrafficFillControll : MonoBehaviour
{
	private TrafficDificult trafficDificult;

	public float[] procentFillLine;

	private void Start()
	{
		GetRoadLines roadLine = Object.FindObjectOfType(typeof(GetRoadLines)) as GetRoadLines;
		procentFillLine = new float[roadLine.positionLineX.Length];
		trafficDificult = base.transform.GetComponent<TrafficDificult>();
		CheckFill();
	}

	public int GetLine()
	{
		CheckFill();
		return SelectLine();
	}

	private void CheckFill()
	{
		for (int i = 0; i < procentFillLine.Length; i++)
		{
			procentFillLine[i] = 0f;
		}
		foreach (trafic item in trafficDificult.car)
		{
			// Out-of-range lane numbers are clamped into the first or last lane.
			procentFillLine[Mathf.Clamp(item.currentLine, 0, procentFillLine.Length - 1)]++;
		}
	}

	private int SelectLine()
	{
		float minFill = procentFillLine[0];
		int result = 0;
		for (int i = 0; i < procentFillLine.Length; i++)
		{
			// A strict comparison, so ties go to the lowest lane index.
			if (minFill > procentFillLine[i])
			{
				minFill = procentFillLine[i];
				result = i;
			}
		}
		return result;
	}
}
