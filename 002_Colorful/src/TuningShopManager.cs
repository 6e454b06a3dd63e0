/*
 * Pages through a tuning shop's items using two alternating list panels and next and previous
 * arrows. NextSlide and PrevSlide change currentSlide, swap panels through ChangeLists, tell the
 * UIShopChangeLists indicator, and set which arrows show. Swipes act only when the matching arrow
 * is showing. Each enable resets to the first page on list1.
 */
using UnityEngine.UI;
using UnityEngine;

public class TuningShopManager : MonoBehaviour
{
    [System.Serializable]
    public class ItemShop
    {
        public int idItem; //дибильное решение, но можно будет легко проводить статистику покупок 
        public int price;
        public Sprite slotImg;
        public Color slotImgColor = Color.white;
        
        public int indexTexture;
        public int indexRims = -1;
    }
    public ItemShop[] shop;

    public bool neonShop;

    public int indexEquiped;

    public int currentSlide;
    public GameObject nextArrow;
    public GameObject prevArrow;
    public GameObject list1;
    public GameObject list2;

    UIShopChangeLists indicatorLists;
    // Use this for initialization
    void OnEnable()
    {
        prevArrow.SetActive(false);
        nextArrow.SetActive(true);
        list1.SetActive(true);
        list2.SetActive(false);

        // Looked up once per enable and then used by both page methods.
        indicatorLists = (UIShopChangeLists)FindObjectOfType(typeof(UIShopChangeLists));

        currentSlide = 0;
    }
    private void OnDisable()
    {
        currentSlide = 0;
    }
    public void NextSlide()
    {
        // Ignored while both lists are active, which is the state ChangeLists leaves right after
        // it starts a swap.
        if (list1.active && list2.active)
            return;

        currentSlide++;
        ChangeLists(true);

        indicatorLists.SendMessage("NextSlide");
        
        // Pages hold six items. With 18 items, 18 / 6 - 1 = 2, so the next arrow hides on page 2.
        if (currentSlide == Mathf.FloorToInt(shop.Length / 6)-1)
        {
            nextArrow.SetActive(false);
            prevArrow.SetActive(true);
        }
        else
        {
            prevArrow.SetActive(true);
        }
    }
    /// <summary>
    /// Advances only while the next arrow shows, so swipes keep the same bounds as the arrows.
    /// </summary>
    void RightSwipe()
    {
        if (nextArrow.active)
            NextSlide();
    }
    public void PrevSlide()
    {
        if (list1.active && list2.active)
            return;

        currentSlide--;
        ChangeLists(false);
        indicatorLists.SendMessage("PrevSlide");

        // Back on page 0 the previous arrow hides. Moving back always re-shows the next arrow.
        if (currentSlide == 0)
        {
            nextArrow.SetActive(true);
            prevArrow.SetActive(false);
        }
        else
        {
            nextArrow.SetActive(true);
        }
    }
    void LeftSwipe()
    {
        if (prevArrow.active)
            PrevSlide();
    }

    /// <summary>
    /// The shown panel gets its exit x set to fromPos and fades out. The hidden panel gets its
    /// entry x set to toPos, keeps its exit y, and is activated. Going next, the old panel leaves
    /// toward -800 and the new one enters from 400; going back, the two values swap.
    /// </summary>
    void ChangeLists(bool next)
    {
        int fromPos = -800;
        int toPos = 400;

        if (!next)
        {
            fromPos = 400;
            toPos = -800;
        }
        if (list1.active)
        {
            list1.GetComponent<MoveUI>().posOnCompleteOut = new Vector2(fromPos, list1.GetComponent<MoveUI>().posOnCompleteOut.y);
            list1.GetComponent<FadeUI>().EnableOut();
            list2.GetComponent<MoveUI>().posOnStartIn = new Vector2(toPos, list2.GetComponent<MoveUI>().posOnCompleteOut.y);
            list2.SetActive(true);
        }
        else
        {
            list2.GetComponent<MoveUI>().posOnCompleteOut = new Vector2(fromPos, list2.GetComponent<MoveUI>().posOnCompleteOut.y);
            list2.GetComponent<FadeUI>().EnableOut();
            list1.GetComponent<MoveUI>().posOnStartIn = new Vector2(toPos, list1.GetComponent<MoveUI>().posOnCompleteOut.y);
            list1.SetActive(true);
        }
    }
}
