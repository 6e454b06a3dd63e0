// Stand-in for the Colorful image effects package (not its code): the hue/saturation/value effect on a
// camera, whose master values the game turns down (CheckpointsCrashFX). It holds its values; nothing is drawn.
namespace Colorful
{
    public class HueSaturationValue : UnityEngine.MonoBehaviour
    {
        /// <summary>-100 .. 100; 0 leaves the picture as it is.</summary>
        public float MasterSaturation;
        /// <summary>-100 .. 100; 0 leaves the picture as it is.</summary>
        public float MasterValue;
    }
}
