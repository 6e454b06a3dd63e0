using UnityEngine;

namespace Cinemachine.Blending
{
    /// <summary>
    /// Blends from one virtual camera to another along a blend curve. Both cameras are read every
    /// time, so the blend follows them while they move.
    /// </summary>
    public class FromToVirtualCameraBlend : FromPointToVirtualCameraBlend
    {
        /// <summary>Make a blend between two virtual cameras</summary>
        /// <param name="fromCamera">The virtual camera being blended from</param>
        /// <param name="toCamera">The virtual camera being blended to</param>
        /// <param name="blendCurve">x is seconds, y the weight 0..1; the last key's time is the blend's length</param>
        public FromToVirtualCameraBlend(ICinemachineCamera fromCamera, ICinemachineCamera toCamera, AnimationCurve blendCurve)
            : base(Vector3.zero, Quaternion.identity, LensSettings.Default, toCamera, blendCurve)
        {
            FromCamera = fromCamera;
        }

        /// <summary>The virtual camera being blended from</summary>
        public ICinemachineCamera FromCamera { get; private set; }

        // Without a source camera the blend starts at the target, which amounts to a cut.
        protected override Vector3 FromPosition
        {
            get { return FromCamera != null ? FromCamera.CameraPosition : ToCamera.CameraPosition; }
        }

        protected override Quaternion FromOrientation
        {
            get { return FromCamera != null ? FromCamera.CameraOrientation : ToCamera.CameraOrientation; }
        }

        protected override LensSettings FromLens
        {
            get { return FromCamera != null ? FromCamera.Lens : ToCamera.Lens; }
        }
    }
}
