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

    string GetFormat(float val)
    {
        val = (int)val;
        return (((int)(val / 3600)) > 9 ? "" + ((int)(val / 3600)) : "0" + ((int)(val / 3600))) + ":" +
            (((int)(val % 3600) / 60) > 9 ? "" + ((int)(val % 3600) / 60) : "0" + ((int)(val % 3600) / 60)) + ":" +
            (((int)(val % 60)) > 9 ? "" + ((int)(val % 60)) : "0" + ((int)(val % 60)));
    }
}
