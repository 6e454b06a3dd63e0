using UnityEngine;
using Cinemachine.Assets;

namespace Cinemachine
{
	/// <summary>Interface for CinemachineCamera.  Used by Cinemachine Core.</summary>
	public interface ICinemachineCamera
	{
		//--- From Camera --------------------------------
		/// <summary>The Camera being managed by the Cinemachine Camera</summary>
		Camera EmbeddedCamera { get; }

		/// <summary>Get the priority of the cinemachine camera</summary>
		int Priority { get; }

		/// <summary>Lens settings for this virtual camera.
		/// These settings will be transferred to the Unity camera when the virtual camera is live</summary>
		LensSettings Lens { get; set; }

		//--- From Composer --------------------------------
		/// <summary>Set a Transform as a LOOK AT target for the CinemachineComposer component.
		/// A cooperating Cinemachine Composer will point the camera at the target.</summary>
		Transform CameraComposerTarget { get; set; }

		/// <summary>Get the Settings for the Cinemachine Composer</summary>
		/// <returns>Can return null if the owning vcam doesn't have one</returns>
		ComposerSettings ComposerSettings { get; }

		//--- From Transposer --------------------------------
		/// <summary>Set a Transform as a TRACKING target for a CinemachineTransposer.
		/// The Transposer will position the Virtual Camera according to its settings.</summary>
		Transform CameraTransposerTarget { get; set; }

		/// <summary>Get the Settings for the Cinemachine Transposer</summary>
		/// <returns>The settings for the cinemachine transposer</returns>
		TransposerSettings TransposerSettings { get; }

		//--- From Noise --------------------------------
		/// <summary>Get the settings for the Noise component</summary>
		/// <returns>Can return null if the cinemachine vcam doesn't have one</returns>
		NoiseSettings NoiseSettings { get; }

		//--- Interaction with CinemachineCore --------------------------------

		/// <summary>The Virtual Cimera's Unity camera position</summary>
		Vector3 CameraPosition { get; set; }

		/// <summary>The Virtual Cimera's Unity camera orientation</summary>
		Quaternion CameraOrientation { get; set; }

		/// <summary>The composer's reference up vector, used to determine the "global" up, for composition</summary>
		Vector3 ComposerReferenceUpVector { get; }

		/// <summary>Register a callback to be called when the camera has been fully updated for a frame
		/// (position and orientation are known).  If multiple callbacks are registered, they are
		/// called in FIFO order</summary>
		/// <param name="cb">The callback to invoke after the camera has been fully updated.  Pass null to clear.</param>
		void SetPostProcessingCallback(
			CinemachineTypes.CinemachinePostProcessCameraPositionCallback cb);

		/// <summary>
		/// Orientation noise as calculated during the previous Update
		/// </summary>
		Quaternion PreviousUpdateNoise { get; }

		/// <summary>
		/// Positional noise as calculated during the previous Update
		/// </summary>
		Vector3 PreviousUpdatePositionalNoise { get; }

		/// <summary>
		/// Latest orientation noise as calculated during LateUpdate and applied to the Unity Camera
		/// </summary>
		Quaternion CurrentNoise { get; }

		/// <summary>
		/// Latest positional noise as calculated during LateUpdate and applied to the Unity Camera

		/// </summary>
		Vector3 CurrentPositionalNoise { get; }

		/// <summary>Called by CinemachineCore at the end of every physics update.</summary>
		void RunLateUpdate(float dt, LensSettings currentLens);

		/// <summary>Called by CinemachineCore when making this the current camera</summary>
		/// <param name="fromCam">The camera being deactivated.  May be null.</param>
		void OnTransitionFromCamera(ICinemachineCamera fromCam);
		
		/// <summary>Called by CinemachineCore when making this the current camera</summary>
		/// <param name="toCam">The camera being deactivated.  May be null.</param>
		void OnTransitionToCamera(ICinemachineCamera toCam);
		
		/// <summary>Human-readable short name for this Virtual camera.  Set from the GameObject's name.</summary>
		string Name { get; }

		/// <summary>Returns true if an Aim Target is present</summary>
		bool HasComposer { get; }

		/// <summary>Returns true if a Track Target is present</summary>
		bool HasTransposer { get; }

		/// <summary>True if this camera is participating to manage orientation of an object.
		/// If true, then it may be assigned to a CinemachineOrientationCopy</summary>
		bool WritesToOrientation { get; }

		/// <summary>True if this camera is participating to manage position of an object.
		/// If true, then it may be assigned to a CinemachineTransposerCopy</summary>
		bool WritesToPosition { get; }

		/// <summary>Positional tracking offset in world space, accumulated during the camera update cycle.
		/// This is an accumulator that gets reset during the update loop, so can only be modified by components._</summary>
		Vector3 TransposerTrackingOffset { get; set; }

		/// <summary>Positional spring/damping in world space, accumulated during the camera update cycle.
		/// This is an accumulator that gets reset during the update loop, so can only be modified by components.</summary>
		Vector3 TransposerDampingOffset { get; set; }

		/// <summary>Screen tracking offset in world space, accumulated during the camera update cycle.
		/// This is an accumulator that gets reset during the update loop, so can only be modified by components.</summary>
		Vector3 ComposerTrackingOffset { get; set; }

		/// <summary>Screen tracking spring/damping in world space, accumulated during the camera update cycle.
		/// This is an accumulator that gets reset during the update loop, so can only be modified by components.</summary>
		Vector2 ComposerDampingOffset { get; set; }

		/// <summary>Roll overlay.  This is an accumulator that gets reset during the update loop, so can only be modified by components.</summary>
		float DutchOffset { get; set; }

		/// <summary>Noise adjustment for overall amplitude.  This is an accumulator that gets reset during the update loop, so can only be modified by components.</summary>
		float NoiseAmplitudeScalar { get; set; }

		/// <summary>Noise adjustment for noise speed.  This is an accumulator that gets reset during the update loop, so can only be modified by components.</summary>
		float NoiseSpeedScalar { get; set; }
		
		/// <summary>Positional tracking offset last frame</summary>
		Vector3 LastTransposerError { get; }

		/// <summary>Screen tracking spring/damping last frame</summary>
		Vector2 LastComposerError { get; }
	}
}
