using UnityEngine;

namespace Cinemachine.Assets
{
    /// <summary>
    /// Asset describing where the TransposerMutator keeps the camera relative to its tracking target.
    /// </summary>
    public sealed class TransposerSettings : ScriptableObject
    {
        /// <summary>The frame in which OffsetFromTarget is expressed</summary>
        public enum TransposerOffsetType
        {
            /// <summary>Target's local frame, keeping only the target's yaw (up stays world up)</summary>
            LocalSpaceLockedUpVector,
            /// <summary>Target's full local frame: the offset turns, tilts and rolls with the target</summary>
            LocalSpaceLockedToTarget,
            /// <summary>Target's forward as it was when the target was assigned, with world up</summary>
            LocalSpaceOnTargetAssignment,
            /// <summary>World axes: the offset never turns with the target</summary>
            WorldSpace
        }

        /// <summary>Where the camera sits relative to the target, in the frame given by TransposerOffsetMode</summary>
        [Tooltip("Where the camera sits relative to the target, in the frame given by TransposerOffsetMode")]
        public Vector3 OffsetFromTarget = new Vector3(0f, 2f, -10f);

        /// <summary>Per-axis damping of the camera's position, in seconds (offset-frame axes). Larger is slower, 0 snaps</summary>
        [Tooltip("Per-axis damping of the camera's position (offset-frame axes). Larger is slower, 0 snaps")]
        public Vector3 TrackingSpeeds = new Vector3(0.5f, 0.5f, 0.5f);

        /// <summary>The frame in which OffsetFromTarget is expressed</summary>
        [Tooltip("The frame in which OffsetFromTarget is expressed")]
        public TransposerOffsetType TransposerOffsetMode = TransposerOffsetType.LocalSpaceLockedUpVector;
    }
}
