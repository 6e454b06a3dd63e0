/*
 * Sets the shared road material's texture once at start, using the reverse-lane texture when the
 * current race has a reverse line.
 */
using UnityEngine;

public class ChangeRoadtexture : MonoBehaviour {

	public Material mat;
	public Texture2D reverseTex;
	public Texture2D noReverseTex;

	// Use this for initialization
	void Start () {
		if(Chapters.Instance.GetCurrentRace().haveReverseLine)
		{
			mat.mainTexture = reverseTex;
		}
		else 
		{
			mat.mainTexture = noReverseTex;
		}
	}

}
