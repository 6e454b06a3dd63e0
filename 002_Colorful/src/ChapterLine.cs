/*
 * Tints one child Image per chapter, fading each frame toward a color picked from
 * Chapters.Instance. The choices in order are selected and locked, selected, locked, and otherwise
 * hidden. Child order must match chapter order.
 */
using UnityEngine.UI;
using UnityEngine;

public class ChapterLine : MonoBehaviour
{
    public Color hideColor;
    public Color choosedColor;
    public Color closedColor;
    public Color choosedLokedColor;

    public float speed = 5f;

    /// <summary>
    /// Has room for sixteen children's Images, which Start fills in child order.
    /// </summary>
    Image[] chaptersImage = new Image[16];
	// Use this for initialization
	void Start ()
    {
		for (int i = 0; i < transform.childCount; i++)
        {
            chaptersImage[i] = transform.GetChild(i).GetComponent<Image>();
        }
    }
	
    

    // Update is called once per frame
    void Update ()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            Color tempChapterColor;

            if (Chapters.Instance.currentChapter == i && Chapters.Instance.chapters[i].isLoked)
                tempChapterColor = choosedLokedColor;
            else if (Chapters.Instance.currentChapter == i)
                tempChapterColor = choosedColor;
            else if ((Chapters.Instance.chapters[i].isLoked))
                tempChapterColor = closedColor;
            else
                tempChapterColor = hideColor;

            // Closes speed times deltaTime of the color gap per frame. With speed 5 at 60 fps that
            // is about 8%.
            chaptersImage[i].color = Color.Lerp(chaptersImage[i].color, tempChapterColor, Time.deltaTime * speed);
        }
    }
}
