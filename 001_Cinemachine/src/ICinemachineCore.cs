using UnityEngine;
using Cinemachine.Blending;

namespace Cinemachine
{
	/// <summary>Interface for CinemachineCore</summary>
	public interface ICinemachineCore
	{
		/// <summary>Get the current active Cinemachine Virtual Camera (the one driving the current CameraState)</summary>
		ICinemachineCamera GetActiveVirtualCamera();

		/// <summary>Get the current Unity camera that drives the ICinemachineCameras.</summary>
		Camera ActiveCamera { get; }

		/// <summary>Get the number of active virtual cameras</summary>
		int ActiveVirtualCameraCount { get; }
		
		/// <summary>Get the priority ordering value for the n-th active virtual camera</summary>
		int GetVirtualCameraPriorityAtIndex(int index);
		
		/// <summary>Get the name of the n-th active virtual camera</summary>
		string GetVirtualCameraNameAtIndex(int index);
		
		/// <summary>Overrides the brain's ActiveCamera property for the current frame.</summary>
		/// <param name="newCamera">The camera to use for the current frame</param>
		void SetGlobalCameraOverride(Camera newCamera);
	
		/// <summary>Called by a CinemachineCamera when it becomes enabled.  Will add it to a list.</summary>
		/// <param name="virtualCamera">The virtual camera being enabled</param>
		void AddVirtualCameraWithAutoBlend(ICinemachineCamera virtualCamera);
	
		/// <summary>Called when the virtual blend should be determined automatically based on the currently 
		/// specified blends in the Cinemachine Brain.  This stipulates that the virtal camera's blend is a manual blend,
		/// so that the specified blend will always be used to blend towards and away from this virtual camera.</summary>
		/// <param name="virtualCamera">The virtual camera being enabled</param>
		/// <param name="blendProvider">The manually assigned custom blender that will be used to blend between cameras.</param>
		void AddVirtualCameraWithExplicitBlend(ICinemachineCamera virtualCamera, IVirtualCameraBlendProvider blendProvider);
	
		/// <summary>Called when a virtual camera has no blending semantics.
		/// NOT RECOMMENDED - this would break camera event semantics.</summary>
		/// <param name="virtualCamera">The virtual camera being enabled</param>
		void AddVirtualCameraWithNoBlend(ICinemachineCamera virtualCamera);
	
		/// <summary>Called by a CinemachineCamera when it becomes disabled.  Will remove it from a list.</summary>
		/// <param name="virtualCamera">The virtual camera being disabled</param>
		void RemoveVirtualCameraWithAutoBlend(ICinemachineCamera virtualCamera);
	
		/// <summary>Called by a CinemachineCamera when it becomes disabled.  Will remove it from a list.
		/// No blending semantics assigned.  The default blender will be applied.</summary>
		/// <param name="virtualCamera">The virtual camera being disabled</param>
		void RemoveVirtualCamerNoBlend(ICinemachineCamera virtualCamera);

		/// <summary>Will stop Cinemachine from evaluating camera rigs and affecting game output.</summary>
		void SuspendEvaluation();
	
		/// <summary> Will restart Cinemachine camera rig evalutations after a supsension.  Cinemachine will transition from the specified camera.</summary>
		/// <param name="fromCamera">The virtual camera from which to start the transition.  Pass NULL to cancel any existing transitions.</param>
		void RestartEvaluation(ICinemachineCamera fromCamera);

		/// <summary>Whether or not Cinemachine is currently blending between virtual cameras.</summary>
		bool IsBlending { get; }

		/// <summary>Whether or not Cinemachine has suspended evaluation.</summary>
		bool IsSuspended { get; }

		/// <summary>
		/// Gets information about the current blend (from cam, to cam, progress, totalDuration)
		/// </summary>
		void GetToFromBlendIndices(out string blendingFrom, out string blendingTo, 
			out float progress, out float totalTime, out AnimationCurve blendCurveCopy);

		/// <summary>
		/// Get the blend curve defined in CinemachineBrain asset for two named cameras
		/// </summary>
		AnimationCurve GetBlendCurveForCameras(string cameraA, string cameraB, bool useDefaultIfNoBlendFound);
	}
}
