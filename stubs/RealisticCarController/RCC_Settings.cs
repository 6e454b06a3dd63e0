// Stand-in for the Realistic Car Controller asset (not its code): its shared settings, of which the game's
// scripts set the two control sensitivities (SetSensativeControl). The values are only held: whoever turns
// touch or tilt into the player car's inputs (the host) reads them.
using UnityEngine;

public class RCC_Settings : ScriptableObject
{
    static RCC_Settings sInstance;

    /// <summary>The one settings object, made on first use.</summary>
    public static RCC_Settings Instance
    {
        get
        {
            if (sInstance == null) sInstance = CreateInstance<RCC_Settings>();
            return sInstance;
        }
    }

    /// <summary>How fast the on-screen buttons move the inputs.</summary>
    public float UIButtonSensitivity = 1f;
    /// <summary>How strongly tilting the device steers.</summary>
    public float gyroSensitivity = 1f;
}
