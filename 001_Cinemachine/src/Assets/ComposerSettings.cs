using UnityEngine;

namespace Cinemachine.Assets
{
    /// <summary>
    /// Asset describing how the ComposerMutator frames the composer target. Guide rects are in
    /// viewport space (0..1, origin at the bottom left). The target may move freely inside the soft
    /// guide rect; outside it the camera turns back towards it, damped; the target is never allowed
    /// outside the hard guide rect.
    /// </summary>
    public sealed class ComposerSettings : ScriptableObject
    {
        /// <summary>The target is snapped back inside this viewport rect with no damping</summary>
        [Tooltip("The target is snapped back inside this viewport rect with no damping")]
        public Rect HardGuideRect = new Rect(0.2f, 0.2f, 0.6f, 0.6f);

        /// <summary>Dead zone: while the target is inside this viewport rect the camera does not turn</summary>
        [Tooltip("Dead zone: while the target is inside this viewport rect the camera does not turn")]
        public Rect SoftGuideRect = new Rect(0.4f, 0.4f, 0.2f, 0.2f);

        /// <summary>Offset in the target's local space of the point that is framed</summary>
        [Tooltip("Offset in the target's local space of the point that is framed")]
        public Vector3 TrackedObjectOffset = Vector3.zero;

        /// <summary>Horizontal (yaw) damping back to the soft guide rect, in seconds. Larger is slower, 0 snaps</summary>
        [Tooltip("Horizontal (yaw) damping back to the soft guide rect. Larger is slower, 0 snaps")]
        public float HorizontalSoftTrackingSpeed = 0.5f;

        /// <summary>Vertical (pitch) damping back to the soft guide rect, in seconds. Larger is slower, 0 snaps</summary>
        [Tooltip("Vertical (pitch) damping back to the soft guide rect. Larger is slower, 0 snaps")]
        public float VerticalSoftTrackingSpeed = 0.5f;

        /// <summary>Roll of the camera around its forward direction, in degrees</summary>
        [Tooltip("Roll of the camera around its forward direction, in degrees")]
        [Range(-180f, 180f)]
        public float Dutch = 0f;
    }
}
