using UnityEngine;

/// <summary>
/// Fades the object's CanvasGroup alpha in and out.
/// </summary>
public class FadeUI : UITransition
{
    protected override void Apply(float shown)
    {
        CanvasGroup group = GetComponent<CanvasGroup>();
        if (!group)
            group = gameObject.AddComponent<CanvasGroup>();
        group.alpha = shown;
    }

    public void FadeOut()
    {
        EnableOut();
    }
}
