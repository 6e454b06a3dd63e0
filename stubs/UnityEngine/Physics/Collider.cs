// Stand-in for the Unity engine (not Unity's code): colliders as oriented boxes, and what a collision reports.
using System;

namespace UnityEngine
{
    /// <summary>A collider; every kind is tested as the oriented box its Shape gives (in its transform's space).</summary>
    public class Collider : Component
    {
        bool m_IsTrigger;

        public bool isTrigger { get { return m_IsTrigger; } set { m_IsTrigger = value; } }
        /// <summary>The Rigidbody on this object or the nearest parent that has one.</summary>
        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody rb = t.gameObject.GetComponent<Rigidbody>();
                    if (rb != null) return rb;
                }
                return null;
            }
        }

        /// <summary>The local box (center and full size) that stands for this collider's shape.</summary>
        internal virtual void Shape(out Vector3 center, out Vector3 size) { center = Vector3.zero; size = Vector3.zero; }

        internal PhysicsBox WorldBox()
        {
            Shape(out Vector3 center, out Vector3 size);
            // the world pose, composed up the hierarchy (cheaper than the transform's matrices)
            Transform t = transform;
            Vector3 p = t.localPosition, s = t.localScale;
            Quaternion r = t.localRotation;
            for (Transform q = t.parent; q != null; q = q.parent)
            {
                p = q.localPosition + q.localRotation * Vector3.Scale(q.localScale, p);
                r = q.localRotation * r;
                s = Vector3.Scale(q.localScale, s);
            }
            return new PhysicsBox
            {
                c = p + r * Vector3.Scale(s, center), x = r * Vector3.right, y = r * Vector3.up, z = r * Vector3.forward,
                h = new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), Math.Abs(size.z * s.z)) * 0.5f
            };
        }
    }

    public class BoxCollider : Collider
    {
        Vector3 m_Center, m_Size = Vector3.one;
        public Vector3 center { get { return m_Center; } set { m_Center = value; } }
        public Vector3 size { get { return m_Size; } set { m_Size = value; } }
        internal override void Shape(out Vector3 center, out Vector3 size) { center = m_Center; size = m_Size; }
    }

    /// <summary>What OnCollisionEnter receives: the other collider, its body, and the other's velocity minus this one's.</summary>
    public class Collision
    {
        internal Collision(Collider other, Rigidbody otherBody, Vector3 relativeVelocity)
        {
            collider = other; rigidbody = otherBody; this.relativeVelocity = relativeVelocity;
        }
        public Collider collider { get; }
        public Rigidbody rigidbody { get; }
        public Vector3 relativeVelocity { get; }
        /// <summary>The other's Rigidbody's transform if it has one, else its collider's.</summary>
        public Transform transform { get { return rigidbody != null ? rigidbody.transform : collider?.transform; } }
    }

    /// <summary>An oriented box in world space: center, unit axes, half extents.</summary>
    internal struct PhysicsBox
    {
        const float kSlop = 1e-3f; // touching counts as overlapping, so resting contacts persist
        public Vector3 c, x, y, z, h;

        Vector3 Axis(int i) { return i == 0 ? x : i == 1 ? y : z; }
        float Half(int i) { return i == 0 ? h.x : i == 1 ? h.y : h.z; }
        public float Radius(Vector3 n) { return h.x * Math.Abs(Vector3.Dot(x, n)) + h.y * Math.Abs(Vector3.Dot(y, n)) + h.z * Math.Abs(Vector3.Dot(z, n)); }
        public float MinY { get { return c.y - Radius(Vector3.up); } }

        /// <summary>Separating-axis test; normal is the face axis of least penetration, pointing from b to a.</summary>
        public static bool Overlap(PhysicsBox a, PhysicsBox b, out Vector3 normal, out float depth)
        {
            normal = Vector3.up; depth = float.MaxValue;
            Vector3 d = a.c - b.c;
            if (d.magnitude > a.h.magnitude + b.h.magnitude + kSlop) return false;
            for (int i = 0; i < 15; i++)
            {
                bool face = i < 6;
                Vector3 n = i < 3 ? a.Axis(i) : i < 6 ? b.Axis(i - 3) : Vector3.Cross(a.Axis((i - 6) / 3), b.Axis((i - 6) % 3));
                if (!face) { if (n.sqrMagnitude < 1e-6f) continue; n = n.normalized; }
                float dist = Vector3.Dot(d, n), pen = a.Radius(n) + b.Radius(n) - Math.Abs(dist);
                if (pen < -kSlop) return false;
                if (face && pen < depth) { depth = pen; normal = dist >= 0 ? n : -n; }
            }
            return true;
        }

        /// <summary>Slab test along a unit direction; false when the origin is inside (as Unity's raycasts).</summary>
        public bool Ray(Vector3 o, Vector3 dir, out float distance)
        {
            float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
            distance = 0;
            Vector3 p = o - c;
            for (int i = 0; i < 3; i++)
            {
                Vector3 ax = Axis(i);
                float half = Half(i), e = Vector3.Dot(ax, p), f = Vector3.Dot(ax, dir);
                if (Math.Abs(f) < 1e-9f) { if (Math.Abs(e) > half) return false; continue; }
                float t1 = (-half - e) / f, t2 = (half - e) / f;
                if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
                if (t1 > tmin) tmin = t1;
                if (t2 < tmax) tmax = t2;
                if (tmin > tmax) return false;
            }
            if (tmin < 0) return false;
            distance = tmin;
            return true;
        }
    }
}
