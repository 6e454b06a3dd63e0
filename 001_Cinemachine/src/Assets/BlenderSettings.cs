using System;
using UnityEngine;

namespace Cinemachine.Assets
{
    /// <summary>
    /// Asset holding the blend curves used when the CinemachineRuntime switches from one named
    /// virtual camera to another. A curve's x is seconds and its y the blend weight (0..1); the
    /// last key's time is the length of the blend. A curve with a single key means a cut.
    /// </summary>
    public sealed class BlenderSettings : ScriptableObject
    {
        /// <summary>The blend curve for one pair of virtual camera names</summary>
        [Serializable]
        public class CustomBlend
        {
            /// <summary>Name of the virtual camera being blended from</summary>
            public string From = string.Empty;

            /// <summary>Name of the virtual camera being blended to</summary>
            public string To = string.Empty;

            /// <summary>The blend curve: x in seconds, y the weight 0..1</summary>
            public AnimationCurve Curve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f));
        }

        /// <summary>Ease in and out over one second; used when no custom blend matches</summary>
        public static readonly AnimationCurve kDefaultBlend = new AnimationCurve(new Keyframe(0f, 0f, 0f, 0f), new Keyframe(1f, 1f, 0f, 0f));

        /// <summary>The custom blends, looked up by the pair of camera names</summary>
        [Tooltip("The custom blends, looked up by the pair of camera names")]
        public CustomBlend[] m_CustomBlends = new CustomBlend[0];

        /// <summary>Get the blend curve for a switch between two named virtual cameras</summary>
        /// <param name="fromName">Name of the camera being blended from (empty when there is none)</param>
        /// <param name="toName">Name of the camera being blended to (empty when there is none)</param>
        /// <param name="useDefaultIfNoBlendFound">Return kDefaultBlend instead of null when no custom blend matches</param>
        /// <returns>The first custom blend's curve for exactly this from/to pair, else kDefaultBlend or null</returns>
        public AnimationCurve GetBlendCurveForVirtualCameras(string fromName, string toName, bool useDefaultIfNoBlendFound)
        {
            if (m_CustomBlends != null)
            {
                foreach (var blend in m_CustomBlends)
                {
                    if (blend != null && blend.Curve != null && blend.From == fromName && blend.To == toName)
                        return blend.Curve;
                }
            }
            return useDefaultIfNoBlendFound ? kDefaultBlend : null;
        }
    }
}
