/*
 * Keeps a fog plane a fixed distance behind the player along z, and each frame eases the scene fog
 * colour, the plane's colour and the fog density toward their targets. DefaultFog and TunelFog
 * switch those targets between the default and tunnel settings and rescale the easing speed from
 * the player's speed.
 */
using UnityEngine;

public class ChangeFog : MonoBehaviour {

	public float speed = 2f;


	public Color defaultFogColor;
	public Color tunelFogColor;

	Color targetFogColor;

	float defSpeed;

	float targetFogDestiny;

	public float fogPlaneDis = 300;

	public float fogDensityDef = 0.01f;
	public float fogDensityTunel = 0.02f;

	Material matPlane;

	public Transform planeOnTunel;

	Transform player;

	void Start ()
	{
		SetPlayerOnTraffic playerCar = FindObjectOfType(typeof(SetPlayerOnTraffic)) as SetPlayerOnTraffic;
		player = playerCar.transform;
		matPlane = planeOnTunel.GetComponent<Renderer>().sharedMaterial;
		defSpeed = speed;

		targetFogDestiny = fogDensityDef;
	}

	void Update ()
	{
		planeOnTunel.position = new Vector3(planeOnTunel.position.x,planeOnTunel.position.y,player.position.z - fogPlaneDis);
		RenderSettings.fogColor = Color.Lerp(RenderSettings.fogColor,targetFogColor,Time.deltaTime*speed);
		matPlane.color = RenderSettings.fogColor;

		RenderSettings.fogDensity = Mathf.Lerp(RenderSettings.fogDensity,targetFogDestiny,speed*Time.deltaTime);
	}

	void DefaultFog (float speedPlayer)
	{
		targetFogColor = defaultFogColor;
		targetFogDestiny = fogDensityDef;
		if(defSpeed != 0)
		{
			// Player speed divided by 100 is clamped to 1..2, so with defSpeed 2 a speed of 150
			// gives 2 × 1.5 × 12 = 36; the tunnel version below uses ×2 and gives 6.
			speed = defSpeed * Mathf.Clamp(speedPlayer/100f,1,2) *12;
		}
	}

	void TunelFog (float speedPlayer)
	{
		targetFogColor = tunelFogColor;
		targetFogDestiny = fogDensityTunel;
		if(defSpeed != 0)
		{
			speed = defSpeed * Mathf.Clamp(speedPlayer/100f,1,2) *2;
		}
	}

}
