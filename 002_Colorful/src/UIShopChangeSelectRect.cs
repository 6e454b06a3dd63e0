/*
 * Moves a selection frame to the equipped tuning item and shows it only when that item is on the
 * current slide, with pos.Length items per slide. When pos[0].x is 0 the layout is a single
 * column: only y follows the item, with three items per slide. Otherwise x and y both come from
 * six positions.
 */
using UnityEngine;

public class UIShopChangeSelectRect : MonoBehaviour
{
    private TuningShopManager shop;
    private RectTransform rectTransform;

    public Vector2[] pos;

    bool show = true;

    private void OnEnable()
    {
        shop = (TuningShopManager)FindObjectOfType(typeof(TuningShopManager));
        rectTransform = GetComponent<RectTransform>();
        shop.indexEquiped = -1;
    }
    void Update()
    {
        if(shop.indexEquiped >= 0 && pos[0].x == 0)
        {
            rectTransform.anchoredPosition = Vector2.Lerp(rectTransform.anchoredPosition, new Vector2(rectTransform.anchoredPosition.x, pos[shop.indexEquiped % 3].y), 10 * Time.deltaTime);
        }
        else if(shop.indexEquiped >= 0)
        {
            rectTransform.anchoredPosition = Vector2.Lerp(rectTransform.anchoredPosition, new Vector2(pos[shop.indexEquiped % 6].x, pos[shop.indexEquiped % 6].y), 10 * Time.deltaTime);
        }
        // For example, with six positions slide 1 covers indices 6 to 11; an equipped index
        // outside that range fades the frame out once.
        if (shop.indexEquiped >= shop.currentSlide * pos.Length && shop.indexEquiped < (shop.currentSlide + 1) * pos.Length && !show)
        {
            show = true;
            GetComponent<FadeUI>().EnableIn();
        }
        else
        if (shop.indexEquiped < shop.currentSlide * pos.Length || shop.indexEquiped >= (shop.currentSlide + 1) * pos.Length)
        {
            if (show)
            {
                show = false;
                GetComponent<FadeUI>().EnableOut();
            }
        }
    }
}
