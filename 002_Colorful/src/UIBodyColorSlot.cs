/*
 * Each slot shows one color from the current UIBodyColor page and applies it to the current car
 * when equipped.
 */
using UnityEngine.UI;
using UnityEngine;

public class UIBodyColorSlot : MonoBehaviour
{
    UIBodyColor shop;


    public int defIndexArray;
    int indexArray;
    // Use this for initialization
    void OnEnable()
    {
        shop = (UIBodyColor)FindObjectOfType(typeof(UIBodyColor));
        // Twelve colors per page plus the slot's fixed position: page 1, slot 3 gives index 15.
        indexArray = shop.currentSlide * 12 + defIndexArray;
        GetComponent<Image>().color = shop.color[indexArray];
        // Pure black is drawn as dark gray in the slot, while the car still receives true black.
        if (shop.color[indexArray] == Color.black)
        {
            GetComponent<Image>().color = new Color32(30, 30, 30, 255);
        }
    }
    /// <summary>
    /// Uses the indexArray from the slot's last enable, so it equips the color the slot currently
    /// shows.
    /// </summary>
    public void Equip()
    {
        shop.indexEquiped = indexArray;
        CarManager.Instance.GetCurrentCar().castomizeCar.bodyColor.SetColor(shop.color[indexArray]);
        CarManager.Instance.GetCurrentCar().castomizeCar.indexBodyTexture = -1;
        CarManager.Instance.OnChangeCastomizeInvoke();
    }
}
