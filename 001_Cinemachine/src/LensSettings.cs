using System;
using UnityEngine;

namespace Cinemachine
{
    /// <summary>
    /// This is a struct that acts as a container for describing the parameters needed to describe a lens. These parameters are:
    ///  * FOV 
    ///  * NearClip
    ///  * FarClip
    /// Used to obtain defaults at runtime, and for lerping between lenses.
    /// </summary>
    [Serializable]
    public struct LensSettings
    {
        /// <summary>
        /// Range only limits the inspector. The constructors and BlendLenses do not clamp this
        /// value.
        /// </summary>
        [Tooltip("This is the camera view in horizontal degrees. For cinematic people, a 50mm "
            + "lens on a super-35mm sensor would equal a 19.6 degree FOV")]
        [Range(1f, 179f)]
        public float FieldOfView;

        [Tooltip("This defines the near region in the renderable range of the camera frustum. "
            + "Raising this value will stop the game from drawing things near the camera, which "
            + "can sometimes come in handy.  Larger values will also increase your shadow resolution.")]
        public float NearClipPlane;

        [Tooltip("This defines the far region of the renderable range of the camera frustum. Typically you want "
            + "to set this value as low as possible without cutting off desired distant objects")]
        public float FarClipPlane;

        public LensSettings(UnityEngine.Camera fromCamera)
        {
            FieldOfView = fromCamera.fieldOfView;
            NearClipPlane = fromCamera.nearClipPlane;
            FarClipPlane = fromCamera.farClipPlane;
        }

        public LensSettings(float fov, float nearClip, float farClip)
        {
            FieldOfView = fov;
            NearClipPlane = nearClip;
            FarClipPlane = farClip;
        }

        /// <summary>
        /// Fallback lens: 40 degree field of view, near 0.1, far 5000.
        /// </summary>
        public static readonly LensSettings Default = new LensSettings(40f, 0.1f, 5000f);
        
        /// <summary>
        /// Returns a struct containing each of the properties from a linear interpolation of two prefilled out LensAttrs.
        /// </summary>
        /// <param name="lensA">The 'from' lens as the first lerp parameter.</param>
        /// <param name="lensB">The 'to' lens for the second lerp parameter. This lens is the desired one while blending is less than 1.f</param>
        /// <param name="t">The amount to blend between the 'from' and 'to' lenses.</param>
        public static LensSettings BlendLenses(LensSettings lensA, LensSettings lensB, float t)
        {
            // Clamping means the blend never extrapolates past either lens.
            t = Mathf.Clamp01(t);
            var blended = new LensSettings
            {
                FarClipPlane = Mathf.Lerp(lensA.FarClipPlane, lensB.FarClipPlane, t),
                NearClipPlane = Mathf.Lerp(lensA.NearClipPlane, lensB.NearClipPlane, t)
            };

            float zoomRatio = 1f - t;
            // This equals 1 - (1 - t)^2, an ease-out. For example t = 0.5 gives 0.75, so the field
            // of view changes faster early while the clip planes blend linearly.
            zoomRatio = -(zoomRatio + 1f) * (zoomRatio - 1f);
            blended.FieldOfView = Mathf.Lerp(lensA.FieldOfView, lensB.FieldOfView, zoomRatio); // it's important for the blend to approach the fov property this way.

            return blended;
        }
    }
}
