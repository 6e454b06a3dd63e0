/*
 * On start, asks Chapters whether a chapter has just been completed. If so, it unlocks that
 * chapter's car and shows its image, or shows the notice without a car when the car is already
 * open. It then grants three nitro and logs the chapter number.
 */
using UnityEngine;
using UnityEngine.UI;

public class NotifNewChapter : MonoBehaviour
{

    public GameObject notifNewChapter;
    public Image carImage;
    public UIChangeCar carScript;
    public GameObject notifNewChapterWithOutCar;

    void Start()
    {
        int currentChapter;
        if (Chapters.Instance.CheckCompletedCharacter(out currentChapter))
        {
            if (!CarManager.Instance.cars[currentChapter].isOpened)
            {
                // Because the car is marked opened here, a later start for the same chapter takes
                // the else branch.
                CarManager.Instance.cars[currentChapter].isOpened = true;
                notifNewChapter.SetActive(true);
                carImage.sprite = carScript.allCars[currentChapter].imageCar;
            }
            else
            {
                notifNewChapterWithOutCar.SetActive(true);
            }

            GamePurchaseManager.Instance.AddNitro(3);

            // currentChapter is zero-based, so index 0 is logged as chapter 1.
            AnalyticsManager.Instance.BasicEvent("Open chapters " + (currentChapter + 1));
        }
    }
}
