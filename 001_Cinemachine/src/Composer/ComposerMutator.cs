using System;
using Cinemachine.Assets;
using Cinemachine.Utility;
using UnityEngine;

namespace Cinemachine.Composer
{
    /// <summary>
    /// Rotates the rig so the target lands inside guide rectangles in viewport space. It never
    /// changes the rig position.
    /// </summary>
    internal sealed class ComposerMutator
    {
        /// <summary>
        /// Must not be null, as the constructor checks. Every method here reads it.
        /// </summary>
        private readonly ComposerSettings mSettings;
        
        /// <summary>Represents the offset from the camera's target game object - this is the actual reframing mechanism.</summary>
        [NonSerialized]
        public Vector3 ComposerAdditionalTrackingOffset = Vector3.zero;
        
        /// <summary>Any damping offsets can be added here from an external class to affect the iteration.</summary>
        [NonSerialized]
        public Vector2 ComposerDampingOffsets = Vector2.zero;

        /// <summary>
        /// Creates a composer driven by the given settings, which must not be null.</summary>
        /// <param name="settings"></param>
        public ComposerMutator(ComposerSettings settings)
        {
            mSettings = settings;

            if (mSettings == null)
            {
                throw new ArgumentException("NULL ComposerSettings passed into TargetTracker. This argument CANNOT be null!");
            }
        }
        
        /// <summary>
        /// x is the last yaw step and y the last pitch step, in degrees. Only the damped pass
        /// updates it.
        /// </summary>
        public Vector2 LastError { get; private set; }

        #region Public Controls

        /// <summary>Recalculates the camera's orientation based on settings and target offsets.</summary>
        /// <param name="localToWorldOffset">Local to world transformation matrix containing the targeted object's position hierarchically offset by
        /// by ITarget.GetWorldSpaceTrackingPosition</param>
        /// <param name="upVectorForDutch">World up vector for the arbitrary spatial configuration of the game (see ComposerReferenceUpVector)</param>
        /// <param name="deltaTime">The time difference between the last iteration and this one. If called from MonoBehaviour.Update you
        /// can pass the Time.deltaTime, or else use Time.fixedDeltaTime if calling from FixedUpdate. </param>
        /// <param name="currLens">Lens settings for the rig. Necessary because it calculates view rays that require knowledge of FOV</param>
        /// <param name="rigPosition">This is the position of the rig object - NOT the target.</param>
        /// <param name="rigOrientation">A reference passed in that will result with a rig orientation tailored after the result of the composer.</param>
        public void DoTracking(Matrix4x4 localToWorldOffset, Vector3 upVectorForDutch, float deltaTime, LensSettings currLens, Vector3 rigPosition, ref Quaternion rigOrientation)
        {
            // The hard pass snaps the target back inside the hard rect without damping. The damped
            // soft pass then works from that result.
            CalculateNewOrientationToTarget(localToWorldOffset, true, mSettings.HardGuideRect, deltaTime, currLens, rigPosition, ref rigOrientation); // use hard guides
            CalculateNewOrientationToTarget(localToWorldOffset, false, mSettings.SoftGuideRect, deltaTime, currLens, rigPosition, ref rigOrientation); // use soft guides
            // Dutch comes last, re-rolling about the final forward direction.
            ApplyDutch(upVectorForDutch, ref rigOrientation);
        }
        
        /// <summary>
        /// Takes a camera that's set with the mOrientationTransform properties (which could have arbitrary values)
        /// and matches it to a camera target within the camera frustum based on user settings.
        /// </summary>
        /// <param name="localToWorldOffset">Multiply this by a vector in local space to log that vector into world space.</param>
        /// <param name="upVectorForDutch">World up vector for the arbitrary spatial configuration of the game (see ComposerReferenceUpVector)</param>
        /// <param name="currLens">Lens settings for the rig. Necessary because it calculates view rays that require knowledge of FOV</param>
        /// <param name="rigPosition">Position of the object containing the render mount component.</param>
        /// <param name="rigOrientation">Rotation of the object containing the render mount component.</param>
        public void CenterTargetInBounds(Matrix4x4 localToWorldOffset, Vector3 upVectorForDutch, LensSettings currLens, Vector3 rigPosition, out Quaternion rigOrientation)
        {
            // The target forward is the look at position going out to the vcam's targets position in worldspace (which is offset by localToWorldOffset)
            var targetForward = (localToWorldOffset.MultiplyPoint(ComposerAdditionalTrackingOffset + mSettings.TrackedObjectOffset) - rigPosition);
            
            // Reference the rigOrientation at the start
            rigOrientation = Quaternion.LookRotation(targetForward, upVectorForDutch);

            // Set the calc bounds to be a tiny point at the center of the frustum.
            // This bounds is for the soft guide bounds, but really we just need the center of the frustum
            // so we feed it a pt and not a rect.
            Vector2 boundsCenter = mSettings.SoftGuideRect.center;
            // A rect 0.0002 wide around the soft center, so almost any off-center target lies
            // outside it and is rotated in.
            var calcBounds = new Rect(boundsCenter.x - 0.0001f, boundsCenter.y - 0.0001f, 0.0002f, 0.0002f);
            
            // soft guides only for this calculation - hard guides would do nothing at dead center because the code
            // blocks for updating when the camera is past the bounds. The code makes no account of getting from within
            // those bounds out.
            CalculateNewOrientationToTarget(localToWorldOffset, true, calcBounds, 1 / 60f, currLens, rigPosition, ref rigOrientation);
            // The roll is applied after centering so it does not alter the aim direction.
            ApplyDutch(upVectorForDutch, ref rigOrientation);
        }
        
        /// <summary>Calculates the orientation of the camera using the interior function and the user settings.</summary>
        /// <param name="localToWorldOffset">Multiply this by a vector in local space to log that vector in world space.</param>
        /// <param name="snapToOrientation">Turn on or off snapping to the composer's target. If false it performs a lerp - if true it rotates
        /// instantly to the optimal composed orientation. Change to false to get damping, false for instant cutaways.</param>
        /// <param name="innerBounds">The intermediate bounds that contains the target.</param>
        /// <param name="deltaTime">The time between updates as a float.</param>
        /// <param name="currLens">Lens settings for the rig. Necessary because it calculates view rays that require knowledge of FOV</param>
        /// <param name="rigPosition">Position of the rig object.</param>
        /// <param name="rigOrientation">Orientation of the rig object.</param>
        private void CalculateNewOrientationToTarget(Matrix4x4 localToWorldOffset, bool snapToOrientation, Rect innerBounds, float deltaTime, LensSettings currLens, Vector3 rigPosition, ref Quaternion rigOrientation)
        {
            // The offsets are transformed as a point by the target's matrix, so they rotate and
            // scale with the target.
            var targetPosition = localToWorldOffset.MultiplyPoint(mSettings.TrackedObjectOffset + ComposerAdditionalTrackingOffset);
            Camera cam = CinemachineRuntime.CameraInstance;
            // Rect.Contains tests only x and y. While the point is inside innerBounds the
            // orientation is left unchanged, which makes the rect a dead zone.
            Vector3 viewportPos = CameraUtilities.GetViewportPointFromWorldPoint(cam, currLens, targetPosition, rigPosition, rigOrientation);


            // Local displacement variables
            if (!innerBounds.Contains(viewportPos))
            {
                // First clamp the viewport point to the circumference of the bounds (so the pt is in the rect, but not in it)
                var internalPt = new Vector2(Mathf.Clamp(viewportPos.x, innerBounds.xMin, innerBounds.xMax), Mathf.Clamp(viewportPos.y, innerBounds.yMin, innerBounds.yMax));

                // Calculate the foward vector properly (since rig may be rotated while composition changes, this is the easiest way to achieve this)
                Matrix4x4 mat = Matrix4x4.TRS(rigPosition, rigOrientation, Vector3.one);
                // From here on, Vector3.right and Vector3.up are the rig's own pitch and yaw axes.
                mat = mat.inverse; // converts from world to local space
                // A ray through the clamped edge point, which is where the target should appear.
                var localForward = mat.MultiplyVector(CameraUtilities.GetRayFromViewportAtPoint(cam, currLens, internalPt, rigPosition, rigOrientation).direction); // direction from inside the screen
                var localToTarget = mat.MultiplyVector((targetPosition - rigPosition).normalized);

                // It's just a cross product to get the vector to rotate around
                Vector3 v = Vector3.Cross(localForward, localToTarget);

                // Nearly parallel vectors give a zero axis. The rotation is then skipped, avoiding
                // AngleAxis on a zero vector.
                if (v.sqrMagnitude > Single.Epsilon)
                {
                    // Keep stats for damping
                    Quaternion deltaOrientation = Quaternion.identity;
                    // The damped path turns pitch around local x first, then yaw around local y.
                    if (!snapToOrientation)
                    {
                        // Damping values
                        Vector2 localDamps = ComposerDampingOffsets + new Vector2(mSettings.HorizontalSoftTrackingSpeed, mSettings.VerticalSoftTrackingSpeed);
                        // A damping of 0 divides to infinity, so Min takes the whole angle and
                        // that axis snaps.
                        localDamps.x = Mathf.Clamp(localDamps.x, 0, float.MaxValue);
                        localDamps.y = Mathf.Clamp(localDamps.y, 0, float.MaxValue);

                        // Calculate the rotation around the x axis, since this axis is what is affected during x movement. 
                        var localForwardInYZPlane = localForward.ProjectOntoPlane(Vector3.right).normalized;
                        var localToTargetInYZPlane = localToTarget.ProjectOntoPlane(Vector3.right).normalized;

                        // Calculate the angle, move the rotate angle a max of the deltaTime * (angle/DAMPING_VALUE).
                        float angleOffset = Vector3.Angle(localForwardInYZPlane, localToTargetInYZPlane);

                        // The angle to rotate around is the change as calculated using the dampers
                        if (!Mathf.Approximately(angleOffset, 0))
                        {
                            // Step = deltaTime * error / damping, capped at the error. For
                            // example, a 10 degree error with damping 0.5 and dt 0.02 moves 0.4
                            // degrees this frame.
                            var clampedAngleChange = Mathf.Min(angleOffset, deltaTime * (angleOffset / localDamps.y));
                            float angleSign = Mathf.Sign(localForwardInYZPlane.y - localToTargetInYZPlane.y);
                            float euler = angleSign * clampedAngleChange;
                            // The pitch step is kept in LastError.y.
                            LastError = new Vector2(LastError.x, euler);
                            deltaOrientation = Quaternion.AngleAxis(euler, Vector3.right);
                        } else
                        {
                            LastError = new Vector2(LastError.x, 0f);
                        }

                        // Because the x has changed, we need to recalculate forward and the new x's angle change
                        localForward = mat.MultiplyVector(CameraUtilities.GetRayFromViewportAtPoint(cam, currLens, internalPt, rigPosition, rigOrientation * deltaOrientation).direction);
                        // Forward is rebuilt with the pitch applied, so yaw is measured from the
                        // already-pitched view.
                        var localForwardInXYPlane = localForward.ProjectOntoPlane(Vector3.up).normalized;
                        var localToTargetInXYPlane = localToTarget.ProjectOntoPlane(Vector3.up).normalized;

                        // Calculate the angle, move the rotate angle a max of the deltaTime * (angle/DAMPING_VALUE).
                        angleOffset = Vector3.Angle(localForwardInXYPlane, localToTargetInXYPlane);

                        // The angle to rotate around is the change as calculated using the dampers
                        if (!Mathf.Approximately(angleOffset, 0))
                        {
                            // Same formula as pitch, using the horizontal damping.
                            var clampedAngleChange = Mathf.Min(angleOffset, deltaTime * (angleOffset / localDamps.x));
                            float angleSign = Mathf.Sign(localToTargetInXYPlane.x - localForwardInXYPlane.x);
                            float euler = angleSign * clampedAngleChange;
                            // The yaw step is kept in LastError.x.
                            LastError = new Vector2(euler, LastError.y);
                            // Pitch then yaw, both in local axes.
                            deltaOrientation *= Quaternion.AngleAxis(euler, Vector3.up);
                        }
                        else
                        {
                            LastError = new Vector2(0f, LastError.y);
                        }
                    }
                    else
                    {
                        // Normalize for AngleAxis
                        v = v.normalized;
                        // The snap path turns the full angle at once, taking the edge-point ray
                        // onto the target direction.
                        float angle = Vector3.Angle(localForward, localToTarget);
                        deltaOrientation = Quaternion.AngleAxis(angle, v);
                    }

                    // Right multiplication applies the delta in the rig's local space.
                    rigOrientation = rigOrientation * deltaOrientation;
                }
            }
        }

        /// <summary>Rotates the camera around its forward using the provided up, and the dutch bank to determine full rotation.</summary>
        /// <param name="referenceUpVector">Up vector in the frustum used to define the bank angle. Up is in the game space, unless the composer
        /// is used with a transposer, in which case this value is defined by the up of the tracking target.  Get the up vector from
        /// CinemachineVirtualCamera.ComposerReferenceUpVector. It is only used if a CinemachineTransposerSettings asset is used to position the
        /// CM virtual camera.</param>
        /// <param name="rigOrientation">The orientation of the mount.</param>
        private void ApplyDutch(Vector3 referenceUpVector, ref Quaternion rigOrientation)
        {
            // Apply the dutch to the world space up(ish) rotation
            var forward = rigOrientation * Vector3.forward; // the forward of the camera as it is
            // The cross product removes any component of up along forward.
            var bank = Vector3.Cross(forward, referenceUpVector).normalized; // the dutch-corrected axis to calculate bank from
            // Dutch is in degrees around the camera's forward direction.
            bank = Quaternion.AngleAxis(mSettings.Dutch, forward) * bank; // rotate the dutch amount around the forward of the camera
            // Up is rebuilt from the reference up, so any existing roll is replaced rather than
            // added to. With Dutch 0 the horizon is level.
            rigOrientation = Quaternion.LookRotation(forward, Vector3.Cross(bank, forward)); // use a cross product to get a quaternion from the modded bank axis
        }

        #endregion
    }
}
