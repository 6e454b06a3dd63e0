/*
 * Shows a countdown in a UI text, refreshed every frame: the remaining seconds are timeToEnd minus
 * the time elapsed since Start, formatted as hours:minutes:seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class IAPTimer : MonoBehaviour
{
    public Text textTimer;
    private float startTime;
    public float timeToEnd = 15000;
    void Start()
    {
        startTime = Time.time;
    }

    private void Update()
    {
        textTimer.text = GetFormat(timeToEnd - (Time.time - startTime));
    }

    string GetFormat(float seconds)
    {
        // Drops the fraction, then pads each field to two digits when it is 9 or less; for
        // example, 3725 seconds gives 01:02:05.
        seconds = (int)seconds;
        return (((int)(seconds / 3600)) > 9 ? "" + ((int)(seconds / 3600)) : "0" + ((int)(seconds / 3600))) + ":" +
            (((int)(seconds % 3600) / 60) > 9 ? "" + ((int)(seconds % 3600) / 60) : "0" + ((int)(seconds % 3600) / 60)) + ":" +
            (((int)(seconds % 60)) > 9 ? "" + ((int)(seconds % 60)) : "0" + ((int)(seconds % 60)));
    }
}
