// Stand-in for the Unity engine (not Unity's code): the fixed-step simulation, raycasts, hits and layers.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Each fixed step (Player.Step calls Simulate): constant forces, then every simulated body integrates and moves;
    /// the plane y = 0 is the road (a body's lowest collider point at most 1 m under it is put back on it; one moved
    /// deeper stays there); then overlapping collider pairs are found, collisions are separated, and the trigger and
    /// collision messages are sent.
    /// </summary>
    public static class Physics
    {
        public const int DefaultRaycastLayers = ~(1 << 2);
        public static Vector3 gravity { get; } = new Vector3(0f, -9.81f, 0f);

        sealed class Contact { public Collider a, b; public bool trigger, seen; }
        static readonly Dictionary<(int, int), Contact> sContacts = new Dictionary<(int, int), Contact>();

        // ---- raycasts ----
        /// <summary>The nearest collider box (triggers too) the ray enters within maxDistance, on a layer in layerMask.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            hitInfo = default;
            float length = direction.magnitude;
            if (length < 1e-8f) return false;
            Vector3 dir = direction / length;
            bool found = false;
            foreach (GameObject go in Player.SceneObjects())
            {
                if ((layerMask & (1 << go.layer)) == 0) continue;
                foreach (Component c in go.mComponents)
                    if (c is Collider col && Object.IsAlive(col)
                        && col.WorldBox().Ray(origin, dir, out float d) && d <= maxDistance && (!found || d < hitInfo.distance))
                    {
                        hitInfo = new RaycastHit(d, col);
                        found = true;
                    }
            }
            return found;
        }
        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            return Raycast(origin, direction, out RaycastHit _, maxDistance, layerMask);
        }

        // ---- the step ----
        public static void Simulate(float step)
        {
            var bodies = new List<Rigidbody>();
            var cols = new List<Collider>();
            var forces = new List<ConstantForce>();
            foreach (GameObject go in Player.SceneObjects())
                foreach (Component c in go.mComponents)
                {
                    if (!Object.IsAlive(c)) continue;
                    if (c is Rigidbody rb) bodies.Add(rb);
                    else if (c is Collider col) cols.Add(col);
                    else if (c is ConstantForce cf && cf.enabled) forces.Add(cf);
                }
            foreach (ConstantForce cf in forces) cf.Apply();
            foreach (Rigidbody rb in bodies) rb.Integrate(step);

            int n = cols.Count;
            var owner = cols.Select(c => c.attachedRigidbody).ToArray();
            foreach (Rigidbody rb in bodies)
            {
                if (!rb.Simulated || rb.Frozen(RigidbodyConstraints.FreezePositionY)) continue;
                float low = float.PositiveInfinity;
                for (int i = 0; i < n; i++)
                    if (ReferenceEquals(owner[i], rb) && !cols[i].isTrigger) low = Math.Min(low, cols[i].WorldBox().MinY);
                if (float.IsPositiveInfinity(low)) low = rb.transform.position.y;
                if (low >= 0f || low < -1f) continue;
                rb.transform.position += new Vector3(0f, -low, 0f);
                if (rb.mVelocity.y < 0f) rb.mVelocity.y = 0f;
            }

            var boxes = cols.Select(c => c.WorldBox()).ToArray();
            foreach (Contact k in sContacts.Values) k.seen = false;
            var enter = new List<(Collider self, object arg)>();
            for (int i = 0; i < n; i++)
                for (int j = 0; j < n && owner[i] != null; j++) // each pair once, at least one with a body
                {
                    Rigidbody ra = owner[i], rb = owner[j];
                    if (rb != null && j <= i || ReferenceEquals(ra, rb)) continue;
                    bool trigger = cols[i].isTrigger || cols[j].isTrigger;
                    bool dynA = ra != null && !ra.isKinematic, dynB = rb != null && !rb.isKinematic;
                    if (!trigger && !dynA && !dynB) continue;
                    if (!PhysicsBox.Overlap(boxes[i], boxes[j], out Vector3 normal, out float depth)) continue;
                    int ia = cols[i].GetInstanceID(), ib = cols[j].GetInstanceID();
                    var key = ia < ib ? (ia, ib) : (ib, ia);
                    if (!sContacts.TryGetValue(key, out Contact k))
                    {
                        sContacts[key] = k = new Contact { a = cols[i], b = cols[j], trigger = trigger };
                        enter.Add((cols[i], trigger ? cols[j] : (object)new Collision(cols[j], rb, Velocity(rb) - Velocity(ra))));
                        enter.Add((cols[j], trigger ? cols[i] : (object)new Collision(cols[i], ra, Velocity(ra) - Velocity(rb))));
                    }
                    k.seen = true;
                    if (!trigger) Separate(dynA ? ra : null, dynB ? rb : null, normal, depth);
                }

            var stay = sContacts.Values.Where(k => k.seen && k.trigger && !enter.Any(e => ReferenceEquals(e.self, k.a) && ReferenceEquals(e.arg, k.b))).ToArray();
            var exit = sContacts.Where(p => !p.Value.seen).ToArray();
            foreach (var p in exit) sContacts.Remove(p.Key);
            foreach (var e in enter) Send(e.self, e.arg is Collision ? "OnCollisionEnter" : "OnTriggerEnter", e.arg);
            foreach (Contact k in stay) { Send(k.a, "OnTriggerStay", k.b); Send(k.b, "OnTriggerStay", k.a); }
            foreach (var p in exit)
                if (p.Value.trigger) { Send(p.Value.a, "OnTriggerExit", p.Value.b); Send(p.Value.b, "OnTriggerExit", p.Value.a); }
        }

        static Vector3 Velocity(Rigidbody rb) { return rb != null ? rb.mVelocity : Vector3.zero; }

        /// <summary>Pushes the moving bodies apart along normal (from b to a) and removes their approaching velocity.</summary>
        static void Separate(Rigidbody a, Rigidbody b, Vector3 normal, float depth)
        {
            if (a == null && b == null) return;
            float share = a != null && b != null ? 0.5f : 1f;
            if (depth > 0f)
            {
                if (a != null) a.transform.position += a.FreezeMove(normal * (depth * share));
                if (b != null) b.transform.position -= b.FreezeMove(normal * (depth * share));
            }
            float va = a != null ? Vector3.Dot(a.mVelocity, normal) : 0f, vb = b != null ? Vector3.Dot(b.mVelocity, normal) : 0f;
            if (va - vb >= 0f) return;
            // moving bodies end with a common normal speed (momentum kept); a static or kinematic one counts as still
            float common = a != null && b != null ? (a.mass * va + b.mass * vb) / (a.mass + b.mass) : 0f;
            if (a != null) a.mVelocity += normal * (common - va);
            if (b != null) b.mVelocity += normal * (common - vb);
        }

        /// <summary>Sends a physics message to every MonoBehaviour (enabled or not, as Unity) on the collider's object
        /// and on its Rigidbody's object when that is another one.</summary>
        static void Send(Collider self, string message, object arg)
        {
            GameObject own = self.gameObject;
            Rigidbody body = Object.IsAlive(self) ? self.attachedRigidbody : null;
            Deliver(own, message, arg);
            if (body != null && !ReferenceEquals(body.gameObject, own)) Deliver(body.gameObject, message, arg);
        }
        static void Deliver(GameObject go, string message, object arg)
        {
            if (!Object.IsAlive(go) || !go.activeInHierarchy) return;
            foreach (MonoBehaviour mb in go.mComponents.OfType<MonoBehaviour>().ToArray())
                if (Object.IsAlive(mb)) Player.Call(mb, message, arg);
        }
    }

    public struct RaycastHit
    {
        float m_Distance;
        Collider m_Collider;

        internal RaycastHit(float distance, Collider collider) { m_Distance = distance; m_Collider = collider; }
        public float distance { get { return m_Distance; } }
        public Collider collider { get { return m_Collider; } }
        public Rigidbody rigidbody { get { return m_Collider != null ? m_Collider.attachedRigidbody : null; } }
        /// <summary>The hit Rigidbody's transform if there is one, else the collider's.</summary>
        public Transform transform { get { Rigidbody rb = rigidbody; return rb != null ? rb.transform : m_Collider?.transform; } }
    }

    /// <summary>A bit per layer (GameObject.layer). Layer names: Unity's built-in ones.</summary>
    [Serializable]
    public struct LayerMask
    {
        int m_Mask;
        static readonly string[] sNames = new string[32];
        static LayerMask() { sNames[0] = "Default"; sNames[1] = "TransparentFX"; sNames[2] = "Ignore Raycast"; sNames[4] = "Water"; sNames[5] = "UI"; }

        public static implicit operator int(LayerMask mask) { return mask.m_Mask; }
        public static implicit operator LayerMask(int value) { return new LayerMask { m_Mask = value }; }

        public static int NameToLayer(string layerName) { return string.IsNullOrEmpty(layerName) ? -1 : Array.IndexOf(sNames, layerName); }
    }
}
