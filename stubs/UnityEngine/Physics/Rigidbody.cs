// Stand-in for the Unity engine (not Unity's code): plain, kinematic rigid bodies and constant forces.
using System;

namespace UnityEngine
{
    public enum ForceMode { Force = 0, Acceleration = 5 }

    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
        FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64, FreezeAll = 126
    }

    /// <summary>A body moved by its velocity each fixed step (see Physics.Simulate); no inertia tensor, no friction.</summary>
    public class Rigidbody : Component
    {
        float m_Mass = 1f, m_Drag, m_AngularDrag = 0.05f;
        bool m_UseGravity = true, m_IsKinematic;
        RigidbodyConstraints m_Constraints;
        [NonSerialized] internal Vector3 mVelocity, mAngularVelocity;
        [NonSerialized] Vector3 mAcceleration;
        [NonSerialized] bool mSleeping;

        /// <summary>Setting a non-zero value wakes the body.</summary>
        public Vector3 velocity { get { return mVelocity; } set { mVelocity = value; if (value != Vector3.zero) mSleeping = false; } }
        /// <summary>World-space, radians per second.</summary>
        public Vector3 angularVelocity { get { return mAngularVelocity; } set { mAngularVelocity = value; if (value != Vector3.zero) mSleeping = false; } }
        public float mass { get { return m_Mass; } set { m_Mass = Math.Max(value, 1e-7f); } }
        public float drag { get { return m_Drag; } set { m_Drag = Math.Max(value, 0f); } }
        public bool useGravity { get { return m_UseGravity; } set { m_UseGravity = value; } }
        public bool isKinematic { get { return m_IsKinematic; } set { m_IsKinematic = value; } }
        public RigidbodyConstraints constraints { get { return m_Constraints; } set { m_Constraints = value; } }
        public Vector3 position { get { return transform.position; } }

        /// <summary>Taken into the velocity at the next fixed step; a non-zero force wakes the body.</summary>
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            mAcceleration += mode == ForceMode.Force ? force / m_Mass : force;
            if (force != Vector3.zero) mSleeping = false;
        }
        public void AddForce(float x, float y, float z, ForceMode mode = ForceMode.Force) { AddForce(new Vector3(x, y, z), mode); }

        /// <summary>Stops the body and leaves it unsimulated until WakeUp, a non-zero force or a non-zero velocity.</summary>
        public void Sleep() { mSleeping = true; mVelocity = mAngularVelocity = mAcceleration = Vector3.zero; }
        public void WakeUp() { mSleeping = false; }

        internal bool Simulated { get { return !m_IsKinematic && !mSleeping; } }
        internal bool Frozen(RigidbodyConstraints c) { return (m_Constraints & c) != 0; }
        internal Vector3 FreezeMove(Vector3 v)
        {
            if (Frozen(RigidbodyConstraints.FreezePositionX)) v.x = 0;
            if (Frozen(RigidbodyConstraints.FreezePositionY)) v.y = 0;
            if (Frozen(RigidbodyConstraints.FreezePositionZ)) v.z = 0;
            return v;
        }

        /// <summary>Forces and gravity into velocity, then drag and constraints, then the move.</summary>
        internal void Integrate(float dt)
        {
            Vector3 acc = mAcceleration;
            mAcceleration = Vector3.zero;
            if (!Simulated) return;
            Vector3 v = mVelocity + acc * dt;
            if (m_UseGravity) v += Physics.gravity * dt;
            mVelocity = v = FreezeMove(v * Mathf.Clamp01(1f - m_Drag * dt));
            Quaternion r = transform.rotation;
            Vector3 w = Quaternion.Inverse(r) * (mAngularVelocity * Mathf.Clamp01(1f - m_AngularDrag * dt)); // frozen rotation axes are local
            if (Frozen(RigidbodyConstraints.FreezeRotationX)) w.x = 0;
            if (Frozen(RigidbodyConstraints.FreezeRotationY)) w.y = 0;
            if (Frozen(RigidbodyConstraints.FreezeRotationZ)) w.z = 0;
            mAngularVelocity = w = r * w;
            transform.position += v * dt;
            float rate = w.magnitude;
            if (rate <= 0f) return;
            // renormalised to keep it unit length over many steps
            transform.rotation = Quaternion.Normalized(Quaternion.AngleAxis(rate * dt * Mathf.Rad2Deg, w) * r);
        }
    }

    /// <summary>Adds its force to the Rigidbody on its object every fixed step.</summary>
    [RequireComponent(typeof(Rigidbody))]
    public class ConstantForce : Behaviour
    {
        Vector3 m_Force;
        public Vector3 force { get { return m_Force; } set { m_Force = value; } }
        internal void Apply() { GetComponent<Rigidbody>()?.AddForce(m_Force); }
    }
}
