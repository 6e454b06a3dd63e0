/*
 * Pages a horizontal strip of four 1920-pixel panels and moves a highlight under the matching tab.
 * Selecting a page animates the content toward it. Update moves the highlight, recolours the tab
 * texts and, when the content is dragged within 300 pixels of another page, makes that page the
 * selected one. Arrow buttons are shown or hidden to match the first, middle and last pages.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class UIIAPChangeSelect : MonoBehaviour {
    public RectTransform rectTransform;
    public RectTransform content;
    public float[] posX;
    public Text[] textBtn;
    public GameObject ArrowNext, ArrowPrev;
    int lastOpen;
    int opened;

    void OnEnable()
    {
    }
    public void SelectChapter(int num) {
        lastOpen = opened;
        opened = num;
        CheckArrow();
        StopAllCoroutines();
        StartCoroutine(LerpToPart(num,0.2f));
    }
    public void SelectChapter(int num,float speed=0.2f)
    {
        lastOpen = opened;
        opened = num;
        CheckArrow();
        StopAllCoroutines();
        StartCoroutine(LerpToPart(num, speed));
    }
    /// <summary>
    /// Each fixed step covers the fraction speed of the remaining distance, so with 0.2 and page 2
    /// the content closes in on x = -3840 until it is within 5 pixels. Each pass starts the next
    /// one, and StopAllCoroutines in SelectChapter cancels an earlier chain.
    /// </summary>
    IEnumerator LerpToPart(int num, float speed)
    {
        content.anchoredPosition = Vector2.Lerp(content.anchoredPosition, new Vector2(-1920 * num, content.anchoredPosition.y), speed);
        yield return new WaitForFixedUpdate();
        if (Mathf.Abs(content.anchoredPosition.x + 1920 * num) > 5)
        {
            StartCoroutine(LerpToPart(num, speed));
        }
    }
    void Update() {
        rectTransform.anchoredPosition = Vector2.Lerp(rectTransform.anchoredPosition, new Vector2(posX[Mathf.Clamp(opened,0,3)], rectTransform.anchoredPosition.y), 10*Time.deltaTime);
        for (int x=0;x<textBtn.Length; x++) {
            if (x==Mathf.Clamp(opened,0,3))
                textBtn[x].color=Color.Lerp(textBtn[x].color,Color.black,10*Time.deltaTime);
            else
                textBtn[x].color = Color.Lerp(textBtn[x].color, new Color(0.7f,0.7f,0.7f), 10 * Time.deltaTime);
            // Lets a manual drag change the selection once the strip is near another page.
            if (Mathf.Abs(content.anchoredPosition.x+1920*x) <300&&x!=opened)
            {
                opened = x;
                CheckArrow();
            }
        }
    }
    void CheckArrow()
    {
        // Page 0 hides the back arrow and page 3 hides the forward arrow, which keeps Next and
        // Prev within the four pages.
        if(opened==0)
        {
            ArrowNext.SetActive(true);
            ArrowPrev.SetActive(false);
        }
        else if (opened == 3)
        {
            ArrowNext.SetActive(false);
            ArrowPrev.SetActive(true);
        }
        else
        {
            ArrowNext.SetActive(true);
            ArrowPrev.SetActive(true);
        }
    }

    public void NextChapter()
    {
        ClickSound.Instance.PlaySound();
        SelectChapter(opened+1);
    }
    public void PrevChapter()
    {
        ClickSound.Instance.PlaySound();
        SelectChapter(opened - 1);
    }
}
