using UnityEngine;

/// <summary>
/// Slides the RectTransform in from posOnStartIn to where it stands and out to posOnCompleteOut.
/// </summary>
public class MoveUI : UITransition
{
    public Vector2 posOnStartIn;
    public Vector2 posOnCompleteOut;

    private Vector2 shownPos;

    void Awake()
    {
        shownPos = GetComponent<RectTransform>().anchoredPosition;
    }

    protected override void Apply(float shown)
    {
        GetComponent<RectTransform>().anchoredPosition = Vector2.Lerp(goingOut ? posOnCompleteOut : posOnStartIn, shownPos, shown);
    }
}
