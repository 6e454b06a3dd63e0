/*
 * Moves a selection frame over the equipped body-color slot and fades it in only when that slot
 * lies on the page being shown. Items are paged twelve per slide, so index 14 sits at pos[2] on
 * slide 1.
 */
using UnityEngine;

public class UIColorChangeSelect : MonoBehaviour
{
    private UIBodyColor shop;
    private RectTransform rectTransform;

    public Vector2[] pos;

    bool show = true;

    private void OnEnable()
    {
        shop = (UIBodyColor)FindObjectOfType(typeof(UIBodyColor));
        rectTransform = GetComponent<RectTransform>();
        // Resets the equipped index to -1 on enable, which hides the frame until something is
        // equipped.
        shop.indexEquiped = -1;
    }
    void Update()
    {
        if (shop.indexEquiped >= 0)
        {
            rectTransform.anchoredPosition = Vector2.Lerp(rectTransform.anchoredPosition, pos[shop.indexEquiped % 12], 10 * Time.deltaTime);
        }
        // show tracks the fade state, so EnableIn and EnableOut are only called when the state
        // changes.
        if (shop.indexEquiped >= shop.currentSlide * 12 && shop.indexEquiped < (shop.currentSlide + 1) * 12 && !show)
        {
            show = true;
            GetComponent<FadeUI>().EnableIn();
        }
        else
        if (shop.indexEquiped < shop.currentSlide * 12 || shop.indexEquiped >= (shop.currentSlide + 1) * 12)
        {
            if (show)
            {
                show = false;
                GetComponent<FadeUI>().EnableOut();
            }
        }
    }
}
