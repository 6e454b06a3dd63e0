/*
 * Saves a screenshot to the gallery and shows a notification when the save succeeds. Failures are
 * ignored.
 */
using UnityEngine;
using SA.Common.Pattern;

public class MobileScreenShots : MonoBehaviour
{
    public void MakeScreenShot()
    {
        // Removing the handler before adding it keeps a single handler however many times this is
        // called.
        UM_Camera.Instance.OnImageSaved -= OnImageSaved;
        UM_Camera.Instance.OnImageSaved += OnImageSaved;
        UM_Camera.Instance.SaveScreenshotToGallery();
    }

    void OnImageSaved(UM_ImageSaveResult result)
    {
        if (result.IsSucceeded)
        {
            UM_NotificationController.Instance.ShowNotificationPoup("Hello", "Your screenshot save to gallary!");
        }
        else
        {

        }
    }
}
