/*
 * On each enable, shows the neon button for every car class except VIP, which hides it.
 */
using UnityEngine;

public class UIDisableNeon : MonoBehaviour
{

    public GameObject btnNeon;

    void OnEnable()
    {
        if (CarManager.Instance.GetCurrentCar().classCar != CarManager.ClassCar.VIP)
        {
            btnNeon.SetActive(true);
        }
        else
        {
            btnNeon.SetActive(false);
        }
    }
}
