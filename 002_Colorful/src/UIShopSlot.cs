/*
 * Fills one tuning-shop slot after a 0.1 s delay, then lets the player buy or equip its item. The
 * item index is currentSlide × countPositionInSlide + defIndexArray; for example, slide 2 with
 * three per slide and position 1 gives shop.shop[7]. Equipping writes rims, a body texture or a
 * neon color into the current car's customization and notifies CarManager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIShopSlot : MonoBehaviour
{
    private TuningShopManager shop;
    public int defIndexArray;
    private int indexArray;

    public Text priceText;
    public Image slotImage;
    public GameObject BuyRect;
    public GameObject EquipRect;
    public int countPositionInSlide = 3;

    private void OnEnable()
    {
        StartCoroutine(Init());

    }

    IEnumerator Init()
    {
        // shop and indexArray are only set after this delay, so BuyItem or EquipItem depend on
        // Init having finished.
        yield return new WaitForSeconds(0.1f);
        shop = (TuningShopManager)FindObjectOfType(typeof(TuningShopManager));
        indexArray = shop.currentSlide * countPositionInSlide + defIndexArray;
        priceText.text = "$ " + GetItem().price;
        if (!shop.neonShop)
        {
            slotImage.sprite = GetItem().slotImg;
        }
        slotImage.color = GetItem().slotImgColor;
        // A fully transparent color marks an item with no picture, so the image is hidden.
        if(slotImage.color.a == 0)
        {
            slotImage.gameObject.SetActive(false);
        }
        else
        {
            slotImage.gameObject.SetActive(true);
        }
        // The buy overlay hides when the item is equipped or already bought.
        if (shop.indexEquiped == indexArray)
        {
            BuyRect.SetActive(false); 
        }
        else
        if (GamePurchaseManager.Instance.isBoughtID(GetItem().idItem))
        {
            BuyRect.SetActive(false);
        }
        else
        {
            BuyRect.SetActive(true);
        }
    }
 
    public void BuyItem()
    {
        if(GamePurchaseManager.Instance.MakePurchase(GetItem().idItem, GetItem().price))
        {
            BuyRect.SetActive(false);
            EquipItem();
        }
    }

    public void EquipItem()
    {
        BuyRect.SetActive(false);
        shop.indexEquiped = indexArray;
        // The kind of shop is read from its first item: an indexRims other than -1 means rims.
        // Otherwise the neonShop flag chooses between a body texture, which also resets the body
        // color to white, and a neon color taken from the slot color.
        if(shop.shop[0].indexRims != -1)
        {
            CarManager.Instance.GetCurrentCar().castomizeCar.indexRims = GetItem().indexRims;
        }
        else
        if(!shop.neonShop)
        {
            CarManager.Instance.GetCurrentCar().castomizeCar.bodyColor.SetColor(Color.white);
            CarManager.Instance.GetCurrentCar().castomizeCar.indexBodyTexture = GetItem().indexTexture;
        }
        else
        {
            CarManager.Instance.GetCurrentCar().castomizeCar.neonColor.SetColor(GetItem().slotImgColor);
        }

        CarManager.Instance.OnChangeCastomizeInvoke();
    }

    public void UnEquipItem()
    {
    }

    TuningShopManager.ItemShop GetItem()
    {
        return shop.shop[indexArray];
    }
}
