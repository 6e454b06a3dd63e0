// Stand-in for the Unity engine (not Unity's code): math types.
using System;
using System.Linq;

namespace UnityEngine
{
    /// <summary>One key of an <see cref="AnimationCurve"/>: a value at a time, with slopes.</summary>
    [Serializable]
    public struct Keyframe
    {
        public Keyframe(float time, float value) : this(time, value, 0f, 0f) { }

        public Keyframe(float time, float value, float inTangent, float outTangent)
        {
            this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent;
        }

        public float time { get; set; }
        public float value { get; set; }
        /// <summary>Slope (value per second) arriving at this key.</summary>
        public float inTangent { get; set; }
        /// <summary>Slope (value per second) leaving this key.</summary>
        public float outTangent { get; set; }
    }

    /// <summary>
    /// A curve through keyframes, evaluated as cubic Hermite segments and held at the end values
    /// outside the key range.
    /// </summary>
    [Serializable]
    public class AnimationCurve
    {
        Keyframe[] m_Keys;

        /// <summary>No keys; also what the serializer gives an empty curve field (SerializedFields.FillDefaults).</summary>
        public AnimationCurve() { m_Keys = new Keyframe[0]; }

        /// <summary>Copies the keys, ordered by time (keys at the same time keep their order).</summary>
        public AnimationCurve(params Keyframe[] keys)
        {
            m_Keys = keys == null ? new Keyframe[0] : keys.OrderBy(k => k.time).ToArray();
        }

        /// <summary>A copy of the keys; changing it does not change the curve.</summary>
        public Keyframe[] keys => (Keyframe[])m_Keys.Clone();

        public int length => m_Keys.Length;

        /// <summary>
        /// The curve's value at time t: 0 with no keys, the first/last value before/after the key
        /// range, and between two keys the cubic Hermite spline given by their values and by the
        /// left key's outTangent and the right key's inTangent (an infinite tangent holds the left
        /// value, a step).
        /// </summary>
        public float Evaluate(float time)
        {
            int n = m_Keys.Length;
            if (n == 0) return 0f;
            if (n == 1 || time <= m_Keys[0].time) return m_Keys[0].value;
            if (time >= m_Keys[n - 1].time) return m_Keys[n - 1].value;
            int i = 0;
            while (i < n - 2 && time >= m_Keys[i + 1].time) i++;
            Keyframe k0 = m_Keys[i], k1 = m_Keys[i + 1];
            float dt = k1.time - k0.time;
            if (dt <= 0f) return k1.value;
            if (float.IsInfinity(k0.outTangent) || float.IsInfinity(k1.inTangent)) return k0.value;
            float s = (time - k0.time) / dt, s2 = s * s, s3 = s2 * s;
            return (2f * s3 - 3f * s2 + 1f) * k0.value + (s3 - 2f * s2 + s) * dt * k0.outTangent
                 + (-2f * s3 + 3f * s2) * k1.value + (s3 - s2) * dt * k1.inTangent;
        }
    }
}
