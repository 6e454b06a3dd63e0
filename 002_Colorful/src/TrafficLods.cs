/*
 * Shows one of three detail objects depending on distance to the player. The flags make each
 * switch run once when its band is entered.
 */
using UnityEngine;

public class TrafficLods : MonoBehaviour
{
	public GameObject lod0;

	public GameObject lod1;

	public GameObject lod2;

	private bool lod0showed;

	private bool lod1showed;

	private bool lod2showed;

	[HideInInspector]
	public float distance;

	public float lod1distance = 50f;

	public float lod2distance = 100f;

	private void Start()
	{
	}

	private void Update()
	{
		distance = Vector3.Distance(base.transform.position, GameManager.Instance.player.transform.position);
		if (distance < lod1distance && !lod0showed)
		{
			lod0.SetActive(value: true);
			lod1.SetActive(value: false);
			lod2.SetActive(value: false);
			lod0showed = true;
			lod1showed = false;
			lod2showed = false;
		}
		// At exactly lod1distance or lod2distance no branch matches, so the current object stays
		// shown.
		if (distance > lod1distance && distance < lod2distance && !lod1showed)
		{
			lod0.SetActive(value: false);
			lod1.SetActive(value: true);
			lod2.SetActive(value: false);
			lod0showed = false;
			lod1showed = true;
			lod2showed = false;
		}
		if (distance > lod2distance && !lod2showed)
		{
			lod0.SetActive(value: false);
			lod1.SetActive(value: false);
			lod2.SetActive(value: true);
			lod0showed = false;
			lod1showed = false;
			lod2showed = true;
		}
	}
}
