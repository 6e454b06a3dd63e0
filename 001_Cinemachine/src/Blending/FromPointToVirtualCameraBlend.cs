using UnityEngine;

namespace Cinemachine.Blending
{
    /// <summary>
    /// Blends from a fixed camera pose and lens (for example where the Unity camera was when a
    /// running blend got interrupted) to a virtual camera, along a blend curve. The target camera
    /// is read every time, so the blend follows it while it moves.
    /// </summary>
    public class FromPointToVirtualCameraBlend : IVirtualCameraBlendProvider
    {
        private readonly Vector3 mFromPosition;
        private readonly Quaternion mFromOrientation;
        private readonly LensSettings mFromLens;
        private readonly AnimationCurve mBlendCurve;
        private float mTimeInBlend;

        /// <summary>Make a blend from a fixed pose to a virtual camera</summary>
        /// <param name="position">World position the blend starts from</param>
        /// <param name="orientation">World orientation the blend starts from</param>
        /// <param name="lens">Lens the blend starts from</param>
        /// <param name="toCamera">The virtual camera being blended to</param>
        /// <param name="blendCurve">x is seconds, y the weight 0..1; the last key's time is the blend's length</param>
        public FromPointToVirtualCameraBlend(Vector3 position, Quaternion orientation, LensSettings lens,
            ICinemachineCamera toCamera, AnimationCurve blendCurve)
        {
            mFromPosition = position;
            mFromOrientation = orientation;
            mFromLens = lens;
            ToCamera = toCamera;
            mBlendCurve = blendCurve;
        }

        /// <summary>The virtual camera being blended to</summary>
        public ICinemachineCamera ToCamera { get; private set; }

        /// <summary>Position the blend starts from</summary>
        protected virtual Vector3 FromPosition { get { return mFromPosition; } }

        /// <summary>Orientation the blend starts from</summary>
        protected virtual Quaternion FromOrientation { get { return mFromOrientation; } }

        /// <summary>Lens the blend starts from</summary>
        protected virtual LensSettings FromLens { get { return mFromLens; } }

        public AnimationCurve BlendCurve { get { return mBlendCurve; } }

        /// <summary>The time of the curve's last key; 0 without a curve</summary>
        public float BlendPeriod
        {
            get
            {
                if (mBlendCurve == null || mBlendCurve.length == 0)
                    return 0f;
                return mBlendCurve.keys[mBlendCurve.length - 1].time;
            }
        }

        /// <summary>The curve at the time spent in the blend, clamped to 0..1; 1 once complete</summary>
        public float FromToBlendWeight
        {
            get
            {
                if (IsComplete || mBlendCurve == null)
                    return 1f;
                return Mathf.Clamp01(mBlendCurve.Evaluate(mTimeInBlend));
            }
        }

        public bool IsComplete { get { return mTimeInBlend >= BlendPeriod; } }

        public Vector3 BlendPosition
        {
            get
            {
                if (ToCamera == null)
                    return FromPosition;
                // At the end the result is exactly the target's, so handing over to it does not pop.
                if (IsComplete)
                    return ToCamera.CameraPosition;
                return Vector3.Lerp(FromPosition, ToCamera.CameraPosition, FromToBlendWeight);
            }
        }

        public Quaternion BlendOrientation
        {
            get
            {
                if (ToCamera == null)
                    return FromOrientation;
                if (IsComplete)
                    return ToCamera.CameraOrientation;
                return Quaternion.Slerp(FromOrientation, ToCamera.CameraOrientation, FromToBlendWeight);
            }
        }

        public LensSettings Lens
        {
            get
            {
                if (ToCamera == null)
                    return FromLens;
                if (IsComplete)
                    return ToCamera.Lens;
                return LensSettings.BlendLenses(FromLens, ToCamera.Lens, FromToBlendWeight);
            }
        }

        /// <summary>Adds deltaTime to the time spent in the blend</summary>
        public void Advance(float deltaTime)
        {
            mTimeInBlend += deltaTime;
        }
    }
}
