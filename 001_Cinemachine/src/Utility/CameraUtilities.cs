using UnityEngine;

namespace Cinemachine.Utility
{
	/// <summary>Utility functions for converting between viewport co-ordinates and world space</summary>
	public static class CameraUtilities {

		/// <summary>
		/// Generates a ray in world space which starts at the current camera position
		/// and which intersects a plane at the specified distance and specified viewport position
		/// </summary>
		/// <param name="cam">The camera whose settings we will use</param>
		/// <param name="withLens">The lens settings to use (not necessarily the camera's native ones)</param>
		/// <param name="viewportPoint">Viewport point at which the ray will intersect a reference plane</param>
		/// <param name="fromPosition">World-space position of the "camera" from which we are fetching the ray.  This does not have to be the physical camera's position.</param>
		/// <param name="withOrientation">World-space orientation of the "camera" from which we are fetching the ray.  This does not have to be the physical camera's orientation.</param>
		/// <returns>A ray from the lens center through the given viewport coordinates.</returns>
		public static Ray GetRayFromViewportAtPoint(
				this Camera cam, LensSettings withLens, Vector3 viewportPoint,
				Vector3 fromPosition, Quaternion withOrientation)
		{
			Ray ray = new Ray();
			// A null camera yields a default Ray.
			if (cam != null)
			{
				Matrix4x4 proj = Matrix4x4.Perspective(
					withLens.FieldOfView, cam.aspect,
					withLens.NearClipPlane, withLens.FarClipPlane);
				// Any depth inside the clip range works because the unprojected point lies on the
				// ray from the origin and only its normalized direction is used.
				viewportPoint.z = 0.1f;
				Vector3 dir = proj.inverse.MultiplyPoint(
					(viewportPoint - 0.5f * Vector3.one) * 2f);
				// Unity's perspective matrix looks down -z, so z is flipped to match the +z
				// forward of withOrientation.
				dir.z *= -1;
				dir.Normalize();
				ray = new Ray(fromPosition, withOrientation * dir);
			}
			return ray;
		}

		/// <summary>
		/// Gets the viewport coordinates that would be required to point 
		/// the camera at a given world-space point
		/// </summary>
		/// <param name="cam">The camera whose settings we will use</param>
		/// <param name="withLens">The lens settings to use</param>
		/// <param name="worldPoint">World-space point to observe</param>
		/// <param name="fromPosition">World-space position of the "camera" from which we are performing the query.  This does not have to be the physical camera's position.</param>
		/// <param name="withOrientation">World-space orientation of the "camera" from which we are performing the query.  This does not have to be the physical camera's orientation.</param>
		/// <returns>Vector whose x and y are the viewport coordinates required
		/// to bring the world point into view.</returns>
		public static Vector3 GetViewportPointFromWorldPoint(
				this Camera cam, LensSettings withLens, Vector3 worldPoint,
				Vector3 fromPosition, Quaternion withOrientation)
		{
			// A null camera yields the zero vector.
			if (cam == null)
				return Vector3.zero;

			// Inverting the camera pose gives a world-to-view transform for an arbitrary position
			// and orientation. Unity's perspective matrix looks down -z, so z is flipped from the +z
			// forward of withOrientation.
			Matrix4x4 viewMatrix = Matrix4x4.TRS(fromPosition, withOrientation, new Vector3(1, 1, -1)).inverse;
			Matrix4x4 proj = Matrix4x4.Perspective(
					withLens.FieldOfView, cam.aspect,
					withLens.NearClipPlane, withLens.FarClipPlane);

			// MultiplyPoint divides by w, so x and y come out -1..1 across the view.
			Vector4 x = proj.MultiplyPoint(viewMatrix.MultiplyPoint(worldPoint));
			// Maps -1..1 to 0..1. For example, -1 becomes 0, 0 becomes 0.5 (screen centre) and 1
			// becomes 1.
			x += Vector4.one;
			x *= 0.5f;
			return x;
		}
	}
}
