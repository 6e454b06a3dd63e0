// Stand-in for the Unity engine (not Unity's code): math types.
using System;

namespace UnityEngine
{
    /// <summary>A half-line from origin along a unit-length direction.</summary>
    [Serializable]
    public struct Ray
    {
        Vector3 m_Origin, m_Direction;

        /// <summary>The direction is normalised.</summary>
        public Ray(Vector3 origin, Vector3 direction) { m_Origin = origin; m_Direction = direction.normalized; }

        public Vector3 origin => m_Origin;
        public Vector3 direction => m_Direction;
    }
}
