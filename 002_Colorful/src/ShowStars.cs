/*
 * Recounts the chapter stars on start and shows the total in the text.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowStars : MonoBehaviour {

    public Text text;

	void Start () {
        Chapters.Instance.SumStars();

        text.text = Chapters.Instance.countStars + string.Empty;
	}
	
	
}
