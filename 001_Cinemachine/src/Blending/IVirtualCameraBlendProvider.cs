using UnityEngine;

namespace Cinemachine.Blending
{
	/// <summary>
	/// Describes a virtual camera blend.
	/// </summary>
	public interface IVirtualCameraBlendProvider
	{
		/// <summary>Get the position of the blended camera</summary>
		Vector3 BlendPosition { get; }
		
		/// <summary>Get the orientation of the blended camera</summary>
		Quaternion BlendOrientation { get; }
		
		/// <summary>Get the blend shaping curve</summary>
		AnimationCurve BlendCurve { get; }
		
		/// <summary>
		/// Interpolate between lens settings
		/// </summary>
		LensSettings Lens { get; }
	
		/// <summary>
		/// Where we are along the current blend.  Valid from 0..1.
		/// </summary>
		float FromToBlendWeight { get; }

		/// <summary>
		/// Set to true when the blend is complete and this camera is live.
		/// </summary>
		bool IsComplete { get; }
		
		/// <summary>
		/// The total duration of this blend
		/// </summary>
		float BlendPeriod { get; }

		/// <summary>
		/// Call this to update the blender
		/// </summary>
		void Advance(float deltaTime);
	}
}
