// Stand-in for the Unity engine's physics: no real simulation. Rigidbodies keep plain numbers and move by their
// velocity; triggers and collisions are reported from overlapping collider volumes in each fixed step.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Physics that only moves rigidbodies by velocity and gravity and sends trigger and collision
    /// messages for overlapping boxes. Unlike Unity, ForceMode has only Force and Impulse, with no
    /// Acceleration or VelocityChange, and box extents ignore rotation.
    /// </summary>
    public enum ForceMode
    {
        Force = 0,
        Impulse = 1,
    }

    public class Collider : Component
    {
        public bool isTrigger { get; set; }

        public Rigidbody attachedRigidbody
        {
            get
            {
                for (var t = transform; t != null; t = t._parent)
                {
                    var rb = t._go.GetComponent<Rigidbody>();
                    if (rb != null) return rb;
                }
                return null;
            }
        }

        internal Vector3 Center => transform.position;
        /// <summary>Half size of the world box (rotation ignored).</summary>
        internal virtual Vector3 Extents => Vector3.zero;

        internal static Vector3 Abs(Vector3 v) => new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z));

        /// <summary>Distance from a point to the collider's volume (0 inside).</summary>
        internal float DistanceTo(Vector3 p)
        {
            Vector3 d = Abs(p - Center), e = Extents;
            return new Vector3(Math.Max(0, d.x - e.x), Math.Max(0, d.y - e.y), Math.Max(0, d.z - e.z)).magnitude;
        }

        internal bool Overlaps(Collider o)
        {
            Vector3 d = Abs(Center - o.Center), e = Extents + o.Extents;
            return d.x <= e.x && d.y <= e.y && d.z <= e.z;
        }
    }

    public sealed class BoxCollider : Collider
    {
        public Vector3 size { get; set; } = Vector3.one;
        internal override Vector3 Extents => Abs(Vector3.Scale(size, transform.lossyScale)) * 0.5f;
    }

    public sealed class Rigidbody : Component
    {
        public float mass { get; set; } = 1;
        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }
        public bool useGravity { get; set; } = true;

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) => velocity += Change(force, mode);

        public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force) => angularVelocity += Change(torque, mode);

        /// <summary>Pushes away from the point, scaled down linearly to zero at the radius; the point is lowered by upwardsModifier.</summary>
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier = 0, ForceMode mode = ForceMode.Force)
        {
            var pos = transform.position;
            var dist = (pos - explosionPosition).magnitude;
            if (explosionRadius > 0 && dist > explosionRadius) return;
            var dir = (pos - explosionPosition + Vector3.up * upwardsModifier).normalized;
            AddForce(dir * explosionForce * (explosionRadius > 0 ? 1 - dist / explosionRadius : 1), mode);
        }

        /// <summary>An impulse changes the velocity at once; a force acts over one fixed step.</summary>
        Vector3 Change(Vector3 v, ForceMode mode) => mode == ForceMode.Impulse ? v / mass : v / mass * Time.fixedDeltaTime;
    }

    /// <summary>What a script's OnCollisionEnter/Stay/Exit gets about the other object.</summary>
    public sealed class Collision
    {
        /// <summary>
        /// Only the collider is filled in here; Unity's Collision also carries contacts, impulse
        /// and relative velocity.
        /// </summary>
        public Collider collider { get; internal set; }
        public Transform transform => collider.attachedRigidbody?.transform ?? collider.transform;
    }

    public static class Physics
    {
        /// <summary>
        /// Gravity is fixed in this stub, while Unity exposes it as a settable Physics.gravity with
        /// this same default.
        /// </summary>
        static readonly Vector3 s_gravity = new Vector3(0, -9.81f, 0);
        static HashSet<(Collider, Collider)> s_contacts = new HashSet<(Collider, Collider)>();

        /// <summary>Every collider on an active object whose volume is within radius of the position.</summary>
        public static Collider[] OverlapSphere(Vector3 position, float radius)
            => Colliders().Where(c => c.DistanceTo(position) <= radius).ToArray();

        static Collider[] Colliders() => EngineHost.SceneComponents().OfType<Collider>().ToArray();

        internal static void Clear() => s_contacts.Clear();

        internal static void Step(float dt)
        {
            foreach (var rb in EngineHost.SceneComponents().OfType<Rigidbody>())
            {
                if (rb.useGravity) rb.velocity += s_gravity * dt;
                rb.transform.position += rb.velocity * dt;
                var w = rb.angularVelocity * (dt * Mathf.Rad2Deg);
                if (w.magnitude > 0) rb.transform.rotation = Quaternion.Euler(w) * rb.transform.rotation;
            }
            var all = Colliders();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Length; i++)
                for (int j = i + 1; j < all.Length; j++)
                {
                    Collider a = all[i], b = all[j];
                    Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
                    if (!a || !b || (ra == null && rb == null) || ra == rb || !a.Overlaps(b)) continue;
                    now.Add((a, b));
                    // Solid colliders only get messages here: nothing pushes overlapping bodies
                    // apart, unlike Unity, which resolves the contact.
                    Report(a, b, s_contacts.Contains((a, b)) ? "Stay" : "Enter");
                }
            foreach (var (a, b) in s_contacts)
                if (!now.Contains((a, b)) && a && b) Report(a, b, "Exit");
            s_contacts = now;
        }

        static void Report(Collider a, Collider b, string phase)
        {
            bool trigger = a.isTrigger || b.isTrigger;
            void To(Collider self, Collider other)
            {
                var msg = (trigger ? "OnTrigger" : "OnCollision") + phase;
                object arg = trigger ? (object)other : new Collision { collider = other };
                EngineHost.SendToObject(self.gameObject, msg, arg);
                var body = self.attachedRigidbody;
                if (body != null && body.gameObject != self.gameObject) EngineHost.SendToObject(body.gameObject, msg, arg);
            }
            To(a, b);
            To(b, a);
        }
    }
}
