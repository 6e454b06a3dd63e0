// Stand-in for Stan's Assets' Ultimate Mobile device services (not their code): the gallery, local
// notifications and mail. There is no device here: each request is written to the log and answered.
using System;
using SA.Common.Pattern;
using UnityEngine;

public class UM_Camera : Singleton<UM_Camera>
{
    public event Action<UM_ImageSaveResult> OnImageSaved;

    /// <summary>Logs the request and answers that the screenshot was saved.</summary>
    public void SaveScreenshotToGallery()
    {
        Debug.Log("Device: screenshot saved to the gallery");
        OnImageSaved?.Invoke(new UM_ImageSaveResult(true));
    }
}

public class UM_ImageSaveResult
{
    public UM_ImageSaveResult(bool isSucceeded) { IsSucceeded = isSucceeded; }
    public bool IsSucceeded { get; }
}

public class UM_NotificationController : Singleton<UM_NotificationController>
{
    public void ShowNotificationPoup(string title, string message)
    {
        Debug.Log("Device: notification \"" + title + "\": " + message);
    }
}

public static class UM_ShareUtility
{
    public static void SendMail(string subject, string body, string recipients)
    {
        Debug.Log("Device: mail to " + recipients + ", subject \"" + subject + "\": " + body);
    }
}
