/*
 * Runs a garage screen where the player browses cars by class and picks, buys or unlocks one.
 * ChangeClassCars fills the four-slot currentClassCars array and its UI slots with the cars of one
 * class, and points both IAP buttons at that class's product. ChangeCar then spawns the chosen
 * car's model, animates the previous one out, and shows one of four panels (bought, buy for money,
 * unlock by ad, locked) according to the car's state in CarManager. ChangeCar indexes
 * currentClassCars, so ChangeClassCars must run first, as it does in OnEnable and OnDisable.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Cinemachine;
using SmartLocalization;

public class UIChangeCar : MonoBehaviour
{
    /// <summary>
    /// Model currently shown at positionInitCar; it is animated out and replaced each time a new
    /// model is spawned.
    /// </summary>
    private GameObject currentCarObject = null;
    public Car[] allCars;
    private Queue<GameObject> destroyCarObject = new Queue<GameObject>();

    [System.Serializable]
    public class Car
    {
        public GameObject meshCar;
        public Sprite imageCar;
        public CarManager.PlayerCar nameCar;
        [HideInInspector]
        public GameObject initCar;
        [HideInInspector]
        public bool inDestroy;

        /// <summary>
        /// Uses the enum value as the index into CarManager.cars, so the enum order must match that
        /// array's order.
        /// </summary>
        public CarManager.CarParametrs GetParametrs()
        {
            return CarManager.Instance.cars[(int)nameCar];
        }
    }

    /// <summary>
    /// Holds the cars of currentClass in allCars order; ChangeClassCars writes one entry per
    /// matching car, so each class may have at most four.
    /// </summary>
    private Car[] currentClassCars = new Car[4];
    public UICar[] uiRect = new UICar[4];

    public CarManager.ClassCar currentClass;

    /// <summary>
    /// Slot index of the last selected car that is opened but not bought; BuyCar purchases this
    /// slot.
    /// </summary>
    private int currentChoose;

    /// <summary>
    /// Enum value of the car whose model is on display; UIParametrsCar reads it to show that car's
    /// stats.
    /// </summary>
    public int currentShowCar;

    public GameObject boughtCarRect;
    public GameObject buingCarRect;
    public GameObject lockedCarRect;
    public GameObject unlockAdsCarRect;

    public Transform positionInitCar;

    public IAP buyClassCarIAP;
    public IAP buyClassCarIAP2;
    public void OnEnable()
    {
        // Shows the class of the car already in use, selects that car's slot, then resets the
        // panels to the bought state.
        ChangeClassCars((int)CarManager.Instance.GetCurrentCar().classCar);
        ChangeCar(GetIntCurrentCar());
        boughtCarRect.SetActive(true);
        buingCarRect.SetActive(false);
        lockedCarRect.SetActive(false);
    }
    public void OnDisable()
    {
        Debug.Log("car" + CarManager.Instance.currentCar.ToString());
        Debug.Log("class " + GetIntCurrentClass());
        Debug.Log("car " + GetIntCurrentCar());
        // Rebuilds the slots for the current car's class and reselects that car, so leaving the
        // screen on an unbought car returns the display to the car in use.
        ChangeClassCars(GetIntCurrentClass());
        ChangeCar(GetIntCurrentCar());
    }

    IEnumerator DestroyCar(GameObject carObject)
    {
        // Starts the exit animation, waits one second, then destroys the object.
        carObject.GetComponent<Animator>().SetBool("AnimOut", true);
        Debug.Log("anim out car: " + carObject.name) ;
        yield return new WaitForSeconds(1);
        Destroy(carObject);
        Debug.Log("destroy car: " + carObject.name);
    }


    public void ChangeCar(int value)
    {
        // Clears every slot highlight before the chosen slot is marked below.
        for(int i = 0; i < uiRect.Length; i++)
        {
            uiRect[i].SetDef();
        }


        foreach (Car e in allCars)
        {
            // Spawns only when the chosen car has no live instance, so selecting the car already
            // shown again leaves its model in place.
            if (e.nameCar == currentClassCars[value].nameCar && !e.initCar)
            {
                if (currentCarObject)
                {
                    StartCoroutine(DestroyCar(currentCarObject));
                }
                e.initCar = Instantiate(e.meshCar, positionInitCar.position, positionInitCar.rotation);
                currentCarObject = e.initCar;
                currentShowCar = (int)e.nameCar;
                e.inDestroy = false;
            }
        }
        // Three states from CarManager's flags: bought makes this the active car and saves; opened
        // but not bought offers a purchase; anything else is locked.
        if (CarManager.Instance[currentClassCars[value].nameCar].isBought)
        {
            uiRect[value].SelectCurrent();
            boughtCarRect.SetActive(true);
            buingCarRect.SetActive(false);
            lockedCarRect.SetActive(false);
            unlockAdsCarRect.SetActive(false);
            // Selecting a bought car immediately makes it the current car for both CarManager and
            // GameManager, and the choice is saved.
            CarManager.Instance.currentCar = currentClassCars[value].nameCar;
            GameManager.Instance.currentPlayerCar = CarManager.Instance.currentCar;
            Debug.Log("Change car to " + CarManager.Instance.currentCar.ToString());
            SaveLoadData.SaveCar();
        }
        else
        if (CarManager.Instance[currentClassCars[value].nameCar].isOpened)
        {
            uiRect[value].selectRect.SetActive(true);
            buingCarRect.SetActive(true);
            boughtCarRect.SetActive(false);
            lockedCarRect.SetActive(false);
            // This one car is offered for a rewarded ad instead of for money.
            if(currentClassCars[value].nameCar == CarManager.PlayerCar.Mini_Copper)
            {
                unlockAdsCarRect.SetActive(true);
                buingCarRect.SetActive(false);
            }
            else
            {
                unlockAdsCarRect.SetActive(false);
            }
            currentChoose = value;
            // Writes the price into a fixed child of the buy panel (child 1 of child 1); for
            // example, cost 500 shows "$500". The panel's child order must keep that text there.
            buingCarRect.transform.GetChild(1).GetChild(1).GetComponent<Text>().text = "$" + CarManager.Instance[currentClassCars[currentChoose].nameCar].cost;
        }
        else
        {
            uiRect[value].selectRect.SetActive(true);
            lockedCarRect.SetActive(true);
            boughtCarRect.SetActive(false);
            buingCarRect.SetActive(false);
            unlockAdsCarRect.SetActive(false);
            // The number appended is the car's enum value plus one; for example, enum value 2
            // reads as 3.
            lockedCarRect.transform.GetChild(1).GetComponent<Text>().text = LanguageManager.Instance.GetTextValue("Garage.Title.CompleteChapter") + " " + ((int)currentClassCars[value].nameCar + 1);
        }
    }

    public void ChangeClassCars(int value)
    {
        currentClass = (CarManager.ClassCar)value;

        // Maps classes 0 to 4 to a product ID; any other value keeps the previous ID.
        switch ((int)currentClass)
        {
            case 0:
                buyClassCarIAP.productID = "IAP_class_a";
                break;
            case 1:
                buyClassCarIAP.productID = "IAP_class_b";
                break;
            case 2:
                buyClassCarIAP.productID = "IAP_class_c";
                break;
            case 3:
                buyClassCarIAP.productID = "IAP_class_d";
                break;
            case 4:
                buyClassCarIAP.productID = "IAP_class_vip";
                break;
        }
        
        buyClassCarIAP2.productID = buyClassCarIAP.productID;
        // Both buttons share the same product and show its localized price from the purchase
        // manager.
        buyClassCarIAP.priceText.text = buyClassCarIAP2.priceText.text = UM_InAppPurchaseManager.GetProductById(buyClassCarIAP.productID).LocalizedPrice;

        int count = 0;
        // Fills slots in allCars order, so count ends at the number of cars in the class; a slot
        // is flagged as current when it holds CarManager's current car.
        for (int i = 0; i < allCars.Length; i++)
        {
            if (allCars[i].GetParametrs().classCar == currentClass)
            {
                currentClassCars[count] = allCars[i];
                bool buyed = false;
                if (allCars[i].nameCar == CarManager.Instance.currentCar)
                    buyed = true;
                uiRect[count].Set(allCars[i].GetParametrs().cost, allCars[i].imageCar, allCars[i].GetParametrs().isOpened, buyed);
                count++;
            }
        }
    }

    public void BuyCar()
    {
        // MakePurchase with the cost gates the whole step, and nothing changes when it returns
        // false. On success the car is marked bought, ChangeCar(currentChoose) switches to it and
        // the cars are saved.
        if (GamePurchaseManager.Instance.MakePurchase(CarManager.Instance[currentClassCars[currentChoose].nameCar].cost))
        {
            CarManager.Instance[currentClassCars[currentChoose].nameCar].isBought = true;
            ChangeCar(currentChoose);
            AnalyticsManager.Instance.CustomEvent("Buy car: " + currentClassCars[currentChoose].nameCar.ToString(), new Dictionary<string, object> { { "time", AnalyticsManager.Instance.OveralPlayedTime() } });
            SaveLoadData.SaveCar();
        }
    }

    public void GetCarByAds()
    {
        // Both handlers are added to the ad-completion event before the ad shows, so a completed
        // ad runs BuyCar for currentChoose and then logs the analytics event.
        UnityAds.onCompleteAd += BuyCar;
        UnityAds.onCompleteAd += AnaliticsEvent;
        UnityAds.Instance.ShowRewardedAd();
    }
    void AnaliticsEvent()
    {
        AnalyticsManager.Instance.BasicEvent("Video ads(free car)", "Video ads");
    }

    public void IAP_buyAllCarInClass()
    {
        // Marks every slot of the current class as bought and saves, without changing the
        // selection or the panels.
        for(int i = 0; i < currentClassCars.Length; i++)
        {
            CarManager.Instance[currentClassCars[i].nameCar].isBought = true;
        }
        SaveLoadData.SaveCar();

    }


    private void LeftSwipe()
    {
        // Swipes step the class, clamped to 0..4; ChangeClassCars only refills the slots and
        // leaves the shown car as it is.
        ChangeClassCars(Mathf.Clamp((int)currentClass - 1, 0, 4));
    }
    private void RightSwipe()
    {
        ChangeClassCars(Mathf.Clamp((int)currentClass + 1, 0, 4));
    }


    private int GetIntCurrentCar()
    {
        // Returns the slot holding CarManager's current car, or 0 when the current class does not
        // contain it.
        for(int i = 0; i < 4; i++)
        {
            if (currentClassCars[i].nameCar == CarManager.Instance.currentCar)
                return i;
        }
        return 0;
    }

    /// <summary>
    /// Returns the slot holding the displayed model's car, or 0 when the current class does not
    /// contain it.
    /// </summary>
    public int GetIntShowCar()
    {
        for (int i = 0; i < 4; i++)
        {
            if ((int)currentClassCars[i].nameCar == currentShowCar)
                return i;
        }
        return 0;
    }

    private int GetIntCurrentClass()
    {
        // Class of the car in use, read from CarManager rather than from currentClass.
        return (int)CarManager.Instance.GetCurrentCar().classCar;
    }




    [System.Serializable]
    public class UICar
    {
        public Image slotImage;
        public Text priceText;
        public GameObject lockedRect;
        public GameObject selectRect;
        public GameObject selectCurrentRect;

        private bool isLoked;

        public void Set(int price, Sprite image, bool openForBuy, bool currentCar)
        {
            isLoked = false;

            slotImage.sprite = image;
            priceText.text = "$ " + price;
            selectRect.SetActive(false);
            lockedRect.SetActive(false);
            selectCurrentRect.SetActive(false);

            // Open and current gets the current highlight; not open gets the lock; open but not
            // current stays plain.
            if (openForBuy && currentCar == true)
            {
                SelectCurrent();
            }
            else if (openForBuy == false)
            {
                selectRect.SetActive(false);
                lockedRect.SetActive(true);
                isLoked = true;
            }
        }

        public void SetDef()
        {
            selectRect.SetActive(false);
            lockedRect.SetActive(false);
            selectCurrentRect.SetActive(false);

            if (isLoked)
            {
                lockedRect.SetActive(true);
            }
        }

        public void SelectCurrent()
        {
            selectCurrentRect.SetActive(true);
            selectRect.SetActive(false);
            lockedRect.SetActive(false);
        }
    }
}
