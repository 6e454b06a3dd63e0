namespace Cinemachine
{
	namespace Transposer
	{
		using System;
		using UnityEngine;
		using Cinemachine.Assets;
		
		/// <summary>
		/// This class manages all the mathematics surrounding the positioner/offsetting
		/// of the managed CinemachineVirtualCamera in relation to the attached CinemachineVirtualCamera target
		/// </summary>
		sealed class TransposerMutator
		{
			#region Public Members and Properties

			/// <summary>
			/// Holds the damped per-axis step from the last DoTracking call, in offset-frame axes.
			/// </summary>
			public Vector3 LastError { get; private set; } // just for debugging
			public Quaternion TargetOrientationOnAssign { get; private set; }

			/// <summary>
			/// Runtime-only values, not serialized; they are added to the settings values on every
			/// snap and tracking call.
			/// </summary>
			[NonSerialized]
			public Vector3 AdditionalTrackingOffset = Vector3.zero;
			[NonSerialized]
			public Vector3 AdditionalDampingOffset = Vector3.zero;

			#endregion

			/// <summary>
			/// Constructor. Needs a settings asset. 
			/// </summary>
			public TransposerMutator(TransposerSettings settings)
			{
				this.mSettings = settings;

				//-- if the transposer settings asset hasn't been configured, then throw an exeption.
				if (mSettings == null)
				{
					throw new System.ArgumentException("TransposerSettings cannot be NULL!");
				}
			}

			/// <summary>
			/// Snap the managed vcam rig straight to the owning virtual camera's target.
			/// This is called during the initialization of a Cinemachine rig when no target is act.
			/// </summary>
			/// <param name="targetPosition">The target position in world space.</param>
			/// <param name="targetOrientation">The target orientation in world space.</param>
			/// <param name="rigPosition">The rig position before being translated to the target position according to offset and offset mode.</param>
			public void SnapRigToTarget(Vector3 targetPosition, Quaternion targetOrientation, ref Vector3 rigPosition)
			{
				// Stored so that LocalSpaceOnTargetAssignment mode keeps using this orientation
				// after the target turns.
				TargetOrientationOnAssign = targetOrientation;
				Vector3 newForward = (GetReferenceForwardVector(targetOrientation));
				rigPosition = targetPosition + GetTransposerWorldSpaceOffsetForTarget(targetPosition, targetOrientation, newForward) * (mSettings.OffsetFromTarget + AdditionalTrackingOffset);
			}

			/// <summary>
			/// Update the positioning of the rig according to the specified target position and orientation.
			/// </summary>
			/// <param name="targetPosition">The target position in world space.</param>
			/// <param name="targetOrientation">The target orientation in world space.</param>
			/// <param name="deltaTime">The current LateUpdate deltaTime.</param>
			/// <param name="rigPosition">The current rig position before updating it according to the tracking, offset and mode settings.</param>
			public void DoTracking(Vector3 targetPosition, Quaternion targetOrientation, float deltaTime, ref Vector3 rigPosition)
			{
				Vector3 forwardReference = GetReferenceForwardVector(targetOrientation);

				// Per-axis damping is the settings value plus the runtime extra. Negative sums are
				// clamped to zero, and zero means no damping on that axis.
				Vector3 damping = mSettings.TrackingSpeeds + AdditionalDampingOffset;
				damping.x = Mathf.Clamp(damping.x, 0, float.MaxValue);
				damping.y = Mathf.Clamp(damping.y, 0, float.MaxValue);
				damping.z = Mathf.Clamp(damping.z, 0, float.MaxValue);

				Quaternion offset = GetTransposerWorldSpaceOffsetForTarget(targetPosition, targetOrientation, forwardReference);

				// adjust target position according to the assigned offset and then decompose into each relevant axis.
				Vector3 targetOffsetPosition = offset * (mSettings.OffsetFromTarget + AdditionalTrackingOffset);
				targetPosition += targetOffsetPosition;
				Vector3 offsetDelta = rigPosition - targetPosition;

				// Rotates the world-space error into the offset frame so that each damping axis
				// acts along the offset's own axes rather than the world axes.
				Vector3 rigAxesOffset = Quaternion.Inverse(offset) * (offsetDelta);

				// Removes a fraction deltaTime/damping of the error, never more than all of it.
				// Example: error 2, damping 0.5, deltaTime 0.1 gives a 0.4 step. With damping 0
				// the full error is removed and the rig snaps.
				rigAxesOffset.x = (damping.x == 0 ? rigAxesOffset.x : Mathf.Sign(rigAxesOffset.x) * Mathf.Min(Mathf.Abs(rigAxesOffset.x), (Mathf.Abs(rigAxesOffset.x) / damping.x) * deltaTime));
				rigAxesOffset.y = (damping.y == 0 ? rigAxesOffset.y : Mathf.Sign(rigAxesOffset.y) * Mathf.Min(Mathf.Abs(rigAxesOffset.y), (Mathf.Abs(rigAxesOffset.y) / damping.y) * deltaTime));
				rigAxesOffset.z = (damping.z == 0 ? rigAxesOffset.z : Mathf.Sign(rigAxesOffset.z) * Mathf.Min(Mathf.Abs(rigAxesOffset.z), (Mathf.Abs(rigAxesOffset.z) / damping.z) * deltaTime));

				LastError = rigAxesOffset; // just for gizmo/debugging purposes
				// The error is rig minus goal, so subtracting the damped step rotated back to
				// world space moves the rig toward the goal.
				rigPosition =  rigPosition - (offset * rigAxesOffset); 
			}

			/// <summary>
			/// Gets the reference forward vector according to the specified target and TransposerOffsetMode.
			/// </summary>
			/// <param name="targetOrientation">The target orientation in world space.</param>
			public Vector3 GetReferenceForwardVector(Quaternion targetOrientation)
			{
				Vector3 forwardVectorLockedToTarget = Vector3.forward;

				switch (mSettings.TransposerOffsetMode)
				{
					case TransposerSettings.TransposerOffsetType.LocalSpaceLockedUpVector:
						// Keeps only the target's yaw, so target pitch and roll never tilt the
						// offset.
						forwardVectorLockedToTarget = Quaternion.AngleAxis(targetOrientation.eulerAngles.y, Vector3.up) * Vector3.forward;
						break;
					case TransposerSettings.TransposerOffsetType.LocalSpaceLockedToTarget:
						forwardVectorLockedToTarget = targetOrientation * Vector3.forward;
						break;
					case TransposerSettings.TransposerOffsetType.LocalSpaceOnTargetAssignment:
						forwardVectorLockedToTarget = TargetOrientationOnAssign * Vector3.forward;
						break;
					case TransposerSettings.TransposerOffsetType.WorldSpace:
						forwardVectorLockedToTarget = Vector3.forward;
						break;
					// Unknown modes fall back to world forward, the same as WorldSpace.
					default:
						break;
				}

				return forwardVectorLockedToTarget;
			}

			// Depending on the Transposer offset lock mode (TransposerSettings.OffsetLockMode), we may need
			// to keep portions of the original target local orientation in order to get the desired effect
			// in world space. The implementation below constructions an offset relative to the target depending
			// on desired behavior as long as the assigned TransposerOffsetMode property is set.
			Quaternion GetTransposerWorldSpaceOffsetForTarget(Vector3 targetPosition, Quaternion targetOrientation, Vector3 forwardVector)
			{
				// Only LocalSpaceLockedToTarget follows the target's up vector, which lets roll
				// carry into the offset. All other modes use world up.
				Vector3 upVector = mSettings.TransposerOffsetMode == TransposerSettings.TransposerOffsetType.LocalSpaceLockedToTarget ? targetOrientation * Vector3.up : Vector3.up;
				return Quaternion.LookRotation(forwardVector, upVector);
			}

			readonly TransposerSettings mSettings;
		}
	}
} // namespace Cinemachine
