using UnityEngine;

namespace Cinemachine
{
	/// <summary>
	/// Callbacks may rewrite position through ref. Orientation is passed by value, so changes to it
	/// are not returned.
	/// </summary>
	public static class CinemachineTypes
	{
		/// <summary>Delegate for signalling that a camera has finished its Update</summary>
		/// <param name="outputPosition">The position has been modified - return the new position</param>
		/// <param name="outputOrientation">The final orientation of the camera</param>
		public delegate void CinemachinePostProcessCameraPositionCallback(
			ref Vector3 outputPosition, Quaternion outputOrientation);
	}
}
