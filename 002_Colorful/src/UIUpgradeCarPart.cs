/*
 * Lets the player upgrade one spec of the current car (speed, torque, steering or brake) up to
 * three levels. Buying charges GetPrice, starts a timed upgrade on the spec and saves. Update
 * counts the remaining time down and completes the upgrade at zero, or a rewarded ad completes it
 * early. OnEnable also serves as the refresh routine and is called again after each change.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIUpgradeCarPart : MonoBehaviour
{
    public enum TypePart
    {
        speed,
        torque,
        steer,
        brake
    }

    public TypePart part;

    public Text nameText;
    public Text countText;
    public GameObject completedImg;

    public GameObject upgradedImg;
    public Text upgradedTime;

    public Text priceText;

    public GameObject lineUpgarde;

    private bool opened;

    private bool upgraded;

    /// <summary>
    /// Duration for each level, indexed by the current countUpgrade.
    /// </summary>
    private float[] timeUpgrade = new float[3];

    private void OnEnable()
    {
        // The base time grows with the square root of the car's enum value plus one: car 3 gives
        // 90 × 2 = 180, so the three levels take 90, 126 and 180.
        timeUpgrade[2] = 90 * Mathf.Sqrt((int)CarManager.Instance.currentCar + 1);
        timeUpgrade[1] = timeUpgrade[2] * 0.7f;
        timeUpgrade[0] = timeUpgrade[2] * 0.5f;

        countText.text = GetSpecs().countUpgrade + "/3";
        // At three upgrades the part is maxed: the counter turns yellow, and the price and timer
        // state are left as they are.
        if (GetSpecs().countUpgrade == 3)
        {
            completedImg.SetActive(true);
            countText.color = new Color32(252, 218, 48, 255);

        }
        else
        {
            completedImg.SetActive(false);
            countText.color = Color.white;
            priceText.text = "$ " + GetSpecs().GetPrice();
            upgraded = GetSpecs().upgradeRun;
            if (GetSpecs().upgradeRun)
                upgradedImg.SetActive(true);
            else
                upgradedImg.SetActive(false);
        }
        // Running OnEnable again closes a buy panel that is open.
        if (opened)
            GetComponent<ScaleUI>().EnableOut();
        opened = false;

        lineUpgarde.SetActive(false);
    }

    public void OpenBuyRect()
    {
        opened = true;
        lineUpgarde.SetActive(true);
    }

    public void CloseBuyRect()
    {
        opened = false;
        lineUpgarde.SetActive(false);
        GetComponent<ScaleUI>().EnableOut();
    }

    public void SkipInvokeUpgrade()
    {
        // The completion handlers are added before the ad shows, so a finished ad completes the
        // upgrade and logs the analytics event.
        UnityAds.onCompleteAd += SkipUpgrade;
        UnityAds.onCompleteAd += AnaliticsEvent;
        UnityAds.Instance.ShowRewardedAd();
    }
    void AnaliticsEvent()
    {
        AnalyticsManager.Instance.BasicEvent("Video ads(skip upgrade)", "Video ads");
    }
    private void SkipUpgrade()
    {
        upgraded = false;

        GetSpecs().CompleteUpgrade();
        upgradedImg.GetComponent<FadeUI>().EnableOut();
        OnEnable();
        SaveLoadData.SaveCar();
    }

    public void BuyUpgarde()
    {
        if (GamePurchaseManager.Instance.MakePurchase(GetSpecs().GetPrice()))
        {
            AnalyticsManager.Instance.BasicEvent("Buy upgrade " + part.ToString() + " to level " + (GetSpecs().countUpgrade + 1), "Upgrade");
            upgraded = true;
            // The timer length is read before Upgarde runs, at the level being bought; for
            // example, countUpgrade 0 uses timeUpgrade[0].
            GetSpecs().Upgarde(timeUpgrade[GetSpecs().countUpgrade]);
            OnEnable();
            SaveLoadData.SaveCar();
        }
    }

    private void Update()
    {
        if(upgraded)
        {
            upgradedTime.text = Mathf.FloorToInt(GetSpecs().GetTimeToCompleteUpgrade()) + "";
            // Once the floored remaining time reaches zero, the same completion path as the ad
            // skip runs.
            if(Mathf.FloorToInt(GetSpecs().GetTimeToCompleteUpgrade()) <= 0)
            {
                SkipUpgrade();
            }
        }
    }

    CarManager.Spec GetSpecs()
    {
        switch (part)
        {
            case TypePart.steer:
                return CarManager.Instance.GetCurrentCar().steerAngle;
            case TypePart.brake:
                return CarManager.Instance.GetCurrentCar().brake;
            case TypePart.speed:
                return CarManager.Instance.GetCurrentCar().maxSpeed;
            case TypePart.torque:
                return CarManager.Instance.GetCurrentCar().torque;
            default:
                return CarManager.Instance.GetCurrentCar().steerAngle;
        }
    }
}
