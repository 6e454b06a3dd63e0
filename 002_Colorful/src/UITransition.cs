using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Base of the UI transitions (FadeUI, MoveUI, ScaleUI). Showing the object plays the transition
/// in after delayIn; EnableOut plays it out, raises onCompleteOut and then deactivates the object,
/// unless disableOnOut is off. Runs on game time.
/// </summary>
public abstract class UITransition : MonoBehaviour
{
    public float delayIn;
    public bool disableOnOut = true;
    public UnityEvent onCompleteOut;

    private const float duration = 0.3f;
    private float startTime;
    private bool playing;
    protected bool goingOut;

    protected abstract void Apply(float shown);

    void OnEnable()
    {
        if (!goingOut)
            EnableIn();
    }

    void OnDisable()
    {
        goingOut = false;
        playing = false;
    }

    public void EnableIn()
    {
        goingOut = false;
        startTime = Time.time + delayIn;
        playing = true;
        Apply(0);
    }

    public void EnableOut()
    {
        goingOut = true;
        startTime = Time.time;
        playing = true;
    }

    void Update()
    {
        if (!playing || Time.time < startTime)
            return;
        float t = Mathf.Clamp01((Time.time - startTime) / duration);
        Apply(goingOut ? 1 - t : t);
        if (t < 1)
            return;
        playing = false;
        if (goingOut)
        {
            onCompleteOut.Invoke();
            if (disableOnOut)
                gameObject.SetActive(false);
        }
    }
}
