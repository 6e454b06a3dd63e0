/*
 * Shows one level of detail at a time from the player's distance to each level's object, with the
 * distances scaled once by the quality setting.
 */
using UnityEngine;

public class DistanceLOD : MonoBehaviour {

	public LOD[] LODs;
	public int currentLOD;

	Transform player;

	void Start () 
	{
		SetPlayerOnTraffic playerCar = (SetPlayerOnTraffic)FindObjectOfType(typeof(SetPlayerOnTraffic));
		player = playerCar.transform;
		for(int i=0;i<LODs.Length;i++)
		{
			LODs[i].distance *= QualityManager.Instance.GetCurrentQualityStep().LODMultiplier;
		}
	}
	
	void Update ()
	{
		if(!GameManager.Instance.endRace)
		{
			currentLOD = 0;
			// Levels are tested in order and each one beyond its distance is hidden. With
			// distances 50, 150 and 300 and the player 200 away, levels 0 and 1 hide and level 2
			// is shown; if every level is beyond range, all stay hidden.
			for(int i=0;i<LODs.Length;i++)
			{
				if(Vector3.Distance(player.transform.position, LODs[i].objectLOD.transform.position) > LODs[i].distance)
				{
					if(LODs[i].objectLOD.active)
					{
						LODs[i].objectLOD.SetActive(false);
					}
					currentLOD++;
				}else
				{
					break;
				}
			}
			if(currentLOD < LODs.Length)
			{
				for(int i=currentLOD + 1; i<LODs.Length; i++)
				{
					if(LODs[i].objectLOD.active)
					{
						LODs[i].objectLOD.SetActive(false);
					}
				}
				if(!LODs[currentLOD].objectLOD.active)
				{
					LODs[currentLOD].objectLOD.SetActive(true);
				}
			}
		}
	}

	[System.Serializable]
	public class LOD
	{
		public GameObject objectLOD;
		public float distance;
	}
}
