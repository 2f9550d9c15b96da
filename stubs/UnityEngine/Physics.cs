// Stand-in for Unity's physics: rigidbodies with simple integration, joints that hold until broken,
// colliders as axis-aligned boxes raising trigger and collision messages, and Physics.Raycast.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

    public class Rigidbody : Component
    {
        public float mass = 1f, drag, angularDrag = 0.05f;
        public bool useGravity = true, isKinematic;
        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }
        public Vector3 centerOfMass { get; set; }
        Vector3 accel, deltaV, angularAccel, deltaW;

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) { Add(force, mode, ref accel, ref deltaV); }
        /// <summary>Plain: torque acts as force does, divided by mass (no inertia tensor).</summary>
        public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force) { Add(torque, mode, ref angularAccel, ref deltaW); }

        void Add(Vector3 v, ForceMode mode, ref Vector3 perSecond, ref Vector3 once)
        {
            switch (mode)
            {
                case ForceMode.Force: perSecond += v / mass; break;
                case ForceMode.Acceleration: perSecond += v; break;
                case ForceMode.Impulse: once += v / mass; break;
                default: once += v; break;
            }
        }

        /// <summary>
        /// The move takes effect on the transform at once, while Unity applies MovePosition and
        /// MoveRotation during the next physics step, with interpolation for kinematic bodies.
        /// </summary>
        public void MovePosition(Vector3 position) { transform.position = position; }
        public void MoveRotation(Quaternion rotation) { transform.rotation = rotation; }

        /// <summary>Held while a joint on this object has breakForce above 0.</summary>
        internal bool Held { get { return gameObject.GetComponents<Joint>().Any(j => j.breakForce > 0f); } }

        internal void Integrate(float dt)
        {
            Vector3 a = accel, dv = deltaV, aw = angularAccel, dw = deltaW;
            accel = deltaV = angularAccel = deltaW = Vector3.zero;
            if (isKinematic || Held) return;
            if (useGravity) a += Physics.gravity;
            velocity = (velocity + dv + a * dt) * (1f / (1f + drag * dt));
            angularVelocity = (angularVelocity + dw + aw * dt) * (1f / (1f + angularDrag * dt));
            transform.position += velocity * dt;
            Vector3 w = angularVelocity;
            if (w.sqrMagnitude > 0f)
                transform.rotation = (Quaternion.AngleAxis(w.magnitude * dt * Mathf.Rad2Deg, w) * transform.rotation).normalized;
        }
    }

    public class Joint : Component
    {
        public float breakForce = Mathf.Infinity;
    }

    /// <summary>
    /// Every collider here is a box the size of the world scale, centred on the position and
    /// ignoring rotation, while Unity uses each collider's own shape, size and center.
    /// </summary>
    public class Collider : Component
    {
        static int count;
        internal readonly int id = ++count;
        public bool enabled = true, isTrigger;

        public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }

        internal Vector3 Min { get { return transform.position - Half; } }
        internal Vector3 Max { get { return transform.position + Half; } }
        Vector3 Half { get { Vector3 s = transform.lossyScale; return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)) * 0.5f; } }
        internal bool Live { get { return !destroyed && enabled && gameObject.activeInHierarchy; } }
    }

    public struct ContactPoint
    {
        public Collider thisCollider, otherCollider;
        public Vector3 point;
    }

    public class Collision
    {
        public Collider collider { get; internal set; }
        public GameObject gameObject { get { return collider.gameObject; } }
        public Rigidbody rigidbody { get; internal set; }
        public Vector3 relativeVelocity { get; internal set; }
        public ContactPoint[] contacts { get; internal set; }
    }

    public struct RaycastHit
    {
        public Vector3 point, normal;
        public float distance;
        public Collider collider;
        public Transform transform { get { return collider != null ? collider.transform : null; } }
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
        static HashSet<(Collider, Collider)> pairs = new HashSet<(Collider, Collider)>();

        internal static void Clear()
        {
            pairs.Clear();
            gravity = new Vector3(0f, -9.81f, 0f);
        }

        static float At(Vector3 v, int i) { return i == 0 ? v.x : i == 1 ? v.y : v.z; }

        /// <summary>The nearest enabled collider box along the ray; boxes holding the origin are skipped.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity)
        {
            hitInfo = default(RaycastHit);
            Vector3 dir = direction.normalized;
            if (dir.sqrMagnitude == 0f) return false;
            bool found = false;
            foreach (Collider c in Loop.ActiveComponents().OfType<Collider>().Where(c => c.enabled))
            {
                Vector3 min = c.Min, max = c.Max, normal = Vector3.zero;
                float near = float.NegativeInfinity, far = float.PositiveInfinity;
                bool miss = false;
                for (int i = 0; i < 3 && !miss; i++)
                {
                    float o = At(origin, i), d = At(dir, i), lo = At(min, i), hi = At(max, i);
                    if (Math.Abs(d) < 1e-9f) { miss = o < lo || o > hi; continue; }
                    float t1 = (lo - o) / d, t2 = (hi - o) / d;
                    if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
                    if (t1 > near)
                    {
                        near = t1;
                        normal = new Vector3(i == 0 ? -Math.Sign(d) : 0, i == 1 ? -Math.Sign(d) : 0, i == 2 ? -Math.Sign(d) : 0);
                    }
                    far = Math.Min(far, t2);
                }
                if (miss || near > far || near <= 0f || near > maxDistance || (found && near >= hitInfo.distance)) continue;
                found = true;
                hitInfo = new RaycastHit { point = origin + dir * near, normal = normal, distance = near, collider = c };
            }
            return found;
        }

        static bool Overlap(Collider a, Collider b)
        {
            Vector3 amin = a.Min, amax = a.Max, bmin = b.Min, bmax = b.Max;
            for (int i = 0; i < 3; i++)
                if (At(amin, i) > At(bmax, i) || At(bmin, i) > At(amax, i)) return false;
            return true;
        }

        /// <summary>One fixed step, after every FixedUpdate: integrate, then raise trigger and collision messages.</summary>
        internal static void Step(float dt)
        {
            List<Component> live = Loop.ActiveComponents().ToList();
            foreach (Rigidbody body in live.OfType<Rigidbody>()) body.Integrate(dt);

            List<Collider> colliders = live.OfType<Collider>().Where(c => c.Live).ToList();
            var next = new List<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    // Overlapping solid colliders only raise messages here, while Unity's solver
                    // also pushes the bodies apart.
                    if (a.attachedRigidbody == b.attachedRigidbody || !Overlap(a, b)) continue;
                    next.Add(a.id < b.id ? (a, b) : (b, a));
                }

            HashSet<(Collider, Collider)> old = pairs;
            pairs = new HashSet<(Collider, Collider)>();
            foreach (var p in old)
                if (!next.Contains(p) && p.Item1.Live && p.Item2.Live) Fire(p.Item1, p.Item2, "Exit");
            foreach (var p in next)
            {
                if (!p.Item1.Live || !p.Item2.Live) continue;
                pairs.Add(p);
                Fire(p.Item1, p.Item2, old.Contains(p) ? "Stay" : "Enter");
            }
        }

        static void Fire(Collider a, Collider b, string phase)
        {
            bool trigger = a.isTrigger || b.isTrigger;
            // Solid contacts get only Enter and Exit messages here, while Unity also sends
            // OnCollisionStay on each step the contact lasts.
            if (!trigger && phase == "Stay") return;
            Send(a, b, phase, trigger);
            Send(b, a, phase, trigger);
        }

        static void Send(Collider me, Collider other, string phase, bool trigger)
        {
            Rigidbody mine = me.attachedRigidbody, theirs = other.attachedRigidbody;
            object arg = other;
            if (!trigger)
            {
                Vector3 a0 = me.Min, a1 = me.Max, b0 = other.Min, b1 = other.Max;
                Vector3 lo = new Vector3(Math.Max(a0.x, b0.x), Math.Max(a0.y, b0.y), Math.Max(a0.z, b0.z));
                Vector3 hi = new Vector3(Math.Min(a1.x, b1.x), Math.Min(a1.y, b1.y), Math.Min(a1.z, b1.z));
                arg = new Collision
                {
                    collider = other,
                    rigidbody = theirs,
                    relativeVelocity = (theirs != null ? theirs.velocity : Vector3.zero) - (mine != null ? mine.velocity : Vector3.zero),
                    contacts = phase == "Exit" ? new ContactPoint[0]
                        : new[] { new ContactPoint { thisCollider = me, otherCollider = other, point = (lo + hi) * 0.5f } }
                };
            }
            string method = (trigger ? "OnTrigger" : "OnCollision") + phase;
            Loop.SendToObject(me.gameObject, method, arg);
            if (mine != null && mine.gameObject != me.gameObject) Loop.SendToObject(mine.gameObject, method, arg);
        }
    }
}
