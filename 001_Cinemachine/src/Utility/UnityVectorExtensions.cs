using UnityEngine;

namespace Cinemachine.Utility
{
	/// <summary>
	/// Extensions for additional Vector operations.
	/// </summary>
	public static class UnityVectorExtensions
	{
		/// <summary>
		/// See Unity's Vector3.ProjectOnPlane
		/// </summary>
		public static Vector3 ProjectOntoPlane(this Vector3 vector, Vector3 planeNormal)
		{
			// Assumes planeNormal is unit length. Otherwise the removed component is scaled
			// wrongly.
			return vector - Vector3.Dot(vector, planeNormal) * planeNormal;
		}
	}
}
