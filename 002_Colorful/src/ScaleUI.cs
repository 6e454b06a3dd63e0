using UnityEngine;

/// <summary>
/// Scales the object up from nothing to its own scale, and back down on the way out.
/// </summary>
public class ScaleUI : UITransition
{
    private Vector3 shownScale;

    void Awake()
    {
        shownScale = transform.localScale;
    }

    protected override void Apply(float shown)
    {
        transform.localScale = shownScale * shown;
    }
}
