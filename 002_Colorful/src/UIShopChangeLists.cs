/*
 * Shows a page indicator: each child is one page, and that child's first child is its marker, lit
 * only for the current slide. It binds to a TuningShopManager when one exists, otherwise to a
 * UIBodyColor, and reads currentSlide from whichever it found.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIShopChangeLists : MonoBehaviour
{
    private TuningShopManager shop;
    private UIBodyColor shopBody;
    private void OnEnable()
    {
        if (FindObjectOfType(typeof(TuningShopManager)))
        {
            shop = (TuningShopManager)FindObjectOfType(typeof(TuningShopManager));
        }
        else
        {
            shopBody = (UIBodyColor)FindObjectOfType(typeof(UIBodyColor));
        }

        // On enable, every marker but the first is turned off and page 0 is lit.
        for (int i = 1; i < transform.childCount; i++)
        {
            transform.GetChild(i).GetChild(0).gameObject.SetActive(false);
        }
        transform.GetChild(0).GetChild(0).gameObject.SetActive(true);
    }


    void NextSlide()
    {
        if(shop)
        {
            // Expects currentSlide to have already moved. NextSlide unlights the previous page
            // (clamped so slide 0 stays at child 0), and PrevSlide unlights the following one.
            transform.GetChild(Mathf.Clamp(shop.currentSlide - 1, 0, 100)).GetChild(0).gameObject.SetActive(false);
            transform.GetChild(shop.currentSlide).GetChild(0).gameObject.SetActive(true);
        }
        else
        {
            transform.GetChild(Mathf.Clamp(shopBody.currentSlide - 1, 0, 100)).GetChild(0).gameObject.SetActive(false);
            transform.GetChild(shopBody.currentSlide).GetChild(0).gameObject.SetActive(true);
        }
        
    }

    void PrevSlide()
    {
        if(shop)
        {
            transform.GetChild(shop.currentSlide + 1).GetChild(0).gameObject.SetActive(false);
            transform.GetChild(shop.currentSlide).GetChild(0).gameObject.SetActive(true);
        }
        else
        {
            transform.GetChild(shopBody.currentSlide + 1).GetChild(0).gameObject.SetActive(false);
            transform.GetChild(shopBody.currentSlide).GetChild(0).gameObject.SetActive(true);
        }
    }
}
