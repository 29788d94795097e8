// Stand-in for UnityEngine's 2D physics: colliders and bodies keep what the game sets; queries test the shapes' world bounds
// (circles exactly); Physics2D.Simulate moves bodies by their velocity and sends trigger/collision messages. No gravity, no contact solving.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public enum ForceMode2D { Force = 0, Impulse = 1 }
    public enum RigidbodyType2D { Dynamic = 0, Kinematic = 1, Static = 2 }
    [Flags] public enum RigidbodyConstraints2D { None = 0, FreezePositionX = 1, FreezePositionY = 2, FreezePosition = 3, FreezeRotation = 4, FreezeAll = 7 }

    public class PhysicsMaterial2D : Object { public float friction = 0.4f, bounciness; }

    public class Rigidbody2D : Component
    {
        RigidbodyType2D type;
        public Vector2 velocity;
        public float angularVelocity, gravityScale = 1f, mass = 1f;
        public bool simulated = true;
        public RigidbodyConstraints2D constraints;
        public RigidbodyType2D bodyType { get => type; set { type = value; if (value == RigidbodyType2D.Static) { velocity = Vector2.zero; angularVelocity = 0f; } } }
        public bool isKinematic { get => type == RigidbodyType2D.Kinematic; set => bodyType = value ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic; }
        public Vector2 position { get => transform.position; set => transform.position = new Vector3(value.x, value.y, transform.position.z); }
        // Only dynamic bodies take forces; Force acts over one fixed step, Impulse at once. Torque uses mass as inertia (degrees/s).
        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        { if (type == RigidbodyType2D.Dynamic) velocity += force / mass * (mode == ForceMode2D.Force ? Time.fixedDeltaTime : 1f); }
        public void AddTorque(float torque, ForceMode2D mode = ForceMode2D.Force)
        { if (type == RigidbodyType2D.Dynamic) angularVelocity += torque / mass * Mathf.Rad2Deg * (mode == ForceMode2D.Force ? Time.fixedDeltaTime : 1f); }

        // Dynamic and kinematic bodies move by their velocity (as in Unity); frozen axes keep zero velocity.
        internal void Step(float dt)
        {
            if (!simulated || type == RigidbodyType2D.Static) return;
            if ((constraints & RigidbodyConstraints2D.FreezePositionX) != 0) velocity.x = 0f;
            if ((constraints & RigidbodyConstraints2D.FreezePositionY) != 0) velocity.y = 0f;
            if ((constraints & RigidbodyConstraints2D.FreezeRotation) != 0) angularVelocity = 0f;
            if (velocity.x != 0f || velocity.y != 0f) transform.position += new Vector3(velocity.x * dt, velocity.y * dt, 0f);
            if (angularVelocity != 0f) transform.rotation = Quaternion.AngleAxis(angularVelocity * dt, Vector3.forward) * transform.rotation;
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        public PhysicsMaterial2D sharedMaterial;
        public Rigidbody2D attachedRigidbody => GetComponentInParent<Rigidbody2D>();
        internal virtual Vector2[] Shape => new[] { Vector2.zero };
        // A local shape point (plus offset) scaled, rotated and moved with the transform.
        internal Vector2 World(Vector2 p) { Transform t = transform; return t.position + t.rotation * Vector3.Scale(p + offset, t.lossyScale); }
        public virtual Bounds bounds
        {
            get
            {
                Vector2[] s = Shape; Vector2 lo = World(s[0]), hi = lo;
                for (int i = 1; i < s.Length; i++) { Vector2 w = World(s[i]); lo = Vector2.Min(lo, w); hi = Vector2.Max(hi, w); }
                float z = transform.position.z; var b = new Bounds(); b.SetMinMax(new Vector3(lo.x, lo.y, z), new Vector3(hi.x, hi.y, z)); return b;
            }
        }
        internal virtual bool OverlapsCircle(Vector2 c, float r) => (c - (Vector2)bounds.ClosestPoint(c)).sqrMagnitude <= r * r;
        // Slab test of a ray (d normalized) against the bounds; a ray starting inside hits at 0 with normal -d.
        internal virtual bool Ray(Vector2 o, Vector2 d, out float t, out Vector2 n)
        {
            Bounds b = bounds; Vector2 lo = b.min, hi = b.max;
            float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity; t = 0f; n = -d;
            for (int i = 0; i < 2; i++)
            {
                if (d[i] == 0f) { if (o[i] < lo[i] || o[i] > hi[i]) return false; continue; }
                float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                if (t1 > t2) (t1, t2) = (t2, t1);
                if (t1 > tmin) { tmin = t1; n = Vector2.zero; n[i] = -Mathf.Sign(d[i]); }
                tmax = Math.Min(tmax, t2);
            }
            if (tmax < Math.Max(tmin, 0f)) return false;
            if (tmin <= 0f) n = -d; else t = tmin;
            return true;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        internal override Vector2[] Shape { get { Vector2 h = size / 2f; return new[] { -h, h, new Vector2(h.x, -h.y), new Vector2(-h.x, h.y) }; } }
    }

    public class PolygonCollider2D : Collider2D
    {
        public Vector2[] points = { new Vector2(-0.5f, -0.5f), new Vector2(0.5f, -0.5f), new Vector2(0.5f, 0.5f), new Vector2(-0.5f, 0.5f) };
        internal override Vector2[] Shape => points.Length > 0 ? points : base.Shape;
    }

    public class EdgeCollider2D : Collider2D
    {
        public Vector2[] points = { new Vector2(-0.5f, 0f), new Vector2(0.5f, 0f) };
        internal override Vector2[] Shape => points.Length > 0 ? points : base.Shape;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal Vector2 Center => World(Vector2.zero);
        internal float Radius { get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y)); } }
        public override Bounds bounds { get { float d = Radius * 2f; Vector2 c = Center; return new Bounds(new Vector3(c.x, c.y, transform.position.z), new Vector3(d, d, 0f)); } }
        internal override bool OverlapsCircle(Vector2 c, float r) => (c - Center).sqrMagnitude <= (r + Radius) * (r + Radius);
        internal override bool Ray(Vector2 o, Vector2 d, out float t, out Vector2 n)
        {
            Vector2 c = Center, m = o - c; float r = Radius, b = Vector2.Dot(m, d), q = m.sqrMagnitude - r * r, disc = b * b - q;
            t = 0f; n = -d;
            if (q <= 0f) return true;
            if (b > 0f || disc < 0f) return false;
            t = -b - Mathf.Sqrt(disc); n = (o + d * t - c).normalized;
            return true;
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point, normal;
        public float distance, fraction;
        public Transform transform => collider ? collider.transform : null;
        public Rigidbody2D rigidbody => collider ? collider.attachedRigidbody : null;
        public static implicit operator bool(RaycastHit2D h) => h.collider;
    }

    public struct ContactPoint2D
    {
        public Vector2 point, normal;
        public Collider2D collider, otherCollider;
    }

    // Handed to OnCollision*2D of one side; collider/gameObject/rigidbody describe the other side.
    public class Collision2D
    {
        internal Collision2D(Collider2D other, Collider2D self) { collider = other; otherCollider = self; }
        public Collider2D collider { get; }
        public Collider2D otherCollider { get; }
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
        public Rigidbody2D rigidbody => collider.attachedRigidbody;
        public Rigidbody2D otherRigidbody => otherCollider.attachedRigidbody;
        // One contact at the middle of the bounds' overlap; the normal points from the other side toward this one.
        public ContactPoint2D[] contacts
        {
            get
            {
                Bounds a = otherCollider.bounds, b = collider.bounds; Vector2 lo = Vector2.Max(a.min, b.min), hi = Vector2.Min(a.max, b.max), d = a.center - b.center;
                Vector2 n = hi.x - lo.x < hi.y - lo.y ? new Vector2(Mathf.Sign(d.x), 0f) : new Vector2(0f, Mathf.Sign(d.y));
                return new[] { new ContactPoint2D { point = (lo + hi) / 2f, normal = n, collider = collider, otherCollider = otherCollider } };
            }
        }
    }

    public static class Physics2D
    {
        public const int IgnoreRaycastLayer = 4, DefaultRaycastLayers = ~IgnoreRaycastLayer, AllLayers = -1;
        public static Vector2 gravity = new Vector2(0f, -9.81f);
        public static bool queriesStartInColliders = true, queriesHitTriggers = true;

        static IEnumerable<Collider2D> Query(int layerMask)
        {
            // Unlike Unity, which leaves the colliders of a body with simulated turned off out of
            // every query, this filter checks only the collider's enabled flag, its layer and the
            // trigger setting. Such colliders can still be hit by Raycast and OverlapCircleAll
            // here, even though Simulate skips them.
            foreach (var c in Engine.Components<Collider2D>())
                if (c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0 && (queriesHitTriggers || !c.isTrigger)) yield return c;
        }

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            RaycastHit2D best = default; Vector2 d = direction.normalized;
            foreach (var c in Query(layerMask))
            {
                if (!c.Ray(origin, d, out float t, out Vector2 n) || t > distance || (t == 0f && !queriesStartInColliders)) continue;
                if ((object)best.collider == null || t < best.distance)
                    best = new RaycastHit2D { collider = c, point = origin + d * t, normal = n, distance = t, fraction = float.IsInfinity(distance) ? 0f : t / distance };
            }
            return best;
        }

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask = DefaultRaycastLayers)
        {
            var hits = new List<Collider2D>();
            foreach (var c in Query(layerMask)) if (c.OverlapsCircle(point, radius)) hits.Add(c);
            return hits.ToArray();
        }

        struct Pair : IEquatable<Pair>
        {
            public Collider2D a, b;
            public bool Equals(Pair p) => (ReferenceEquals(a, p.a) && ReferenceEquals(b, p.b)) || (ReferenceEquals(a, p.b) && ReferenceEquals(b, p.a));
            public override bool Equals(object o) => o is Pair p && Equals(p);
            public override int GetHashCode() => RuntimeHelpers.GetHashCode(a) ^ RuntimeHelpers.GetHashCode(b);
        }
        // Pairs touching after the last step; value: whether the pair is a trigger pair.
        static Dictionary<Pair, bool> touching = new Dictionary<Pair, bool>();

        static bool Touch(Collider2D a, Bounds ba, Collider2D b, Bounds bb)
        {
            if (b is CircleCollider2D cb) return a.OverlapsCircle(cb.Center, cb.Radius);
            if (a is CircleCollider2D ca) return b.OverlapsCircle(ca.Center, ca.Radius);
            // Two shapes without a circle count as touching here when their world bounds overlap
            // or share an edge. A box or polygon against a circle is also tested by its bounds. So
            // a rotated box or a polygon touches from farther off than its outline, whereas Unity
            // tests the shapes themselves.
            return ba.min.x <= bb.max.x && ba.max.x >= bb.min.x && ba.min.y <= bb.max.y && ba.max.y >= bb.min.y;
        }

        internal static void Simulate(float dt)
        {
            foreach (var rb in Engine.Components<Rigidbody2D>()) rb.Step(dt);
            var cols = new List<Collider2D>(); var bodies = new List<Rigidbody2D>(); var bnds = new List<Bounds>();
            foreach (var c in Engine.Components<Collider2D>())
            {
                if (!c.enabled) continue;
                Rigidbody2D rb = c.attachedRigidbody;
                if (rb && !rb.simulated) continue;
                cols.Add(c); bodies.Add(rb && rb.bodyType != RigidbodyType2D.Static ? rb : null); bnds.Add(c.bounds);
            }
            var now = new Dictionary<Pair, bool>();
            for (int i = 0; i < cols.Count; i++)
            {
                Rigidbody2D bi = bodies[i];
                if ((object)bi == null) continue;
                for (int j = 0; j < cols.Count; j++)
                {
                    Rigidbody2D bj = bodies[j];
                    if (j == i || ((object)bj != null && j < i) || ReferenceEquals(bi, bj)) continue;
                    bool trig = cols[i].isTrigger || cols[j].isTrigger;
                    // Collision messages need a dynamic body on one side.
                    if (!trig && bi.bodyType != RigidbodyType2D.Dynamic && ((object)bj == null || bj.bodyType != RigidbodyType2D.Dynamic)) continue;
                    if (Touch(cols[i], bnds[i], cols[j], bnds[j])) now[new Pair { a = cols[i], b = cols[j] }] = trig;
                }
            }
            var old = touching; touching = now;
            foreach (var kv in now)
            {
                bool had = old.TryGetValue(kv.Key, out bool wasTrig);
                old.Remove(kv.Key);
                if (had && wasTrig != kv.Value) { Send(kv.Key, wasTrig, "Exit2D"); had = false; }
                Send(kv.Key, kv.Value, had ? "Stay2D" : "Enter2D");
            }
            foreach (var kv in old) Send(kv.Key, kv.Value, "Exit2D");
        }

        static void Send(Pair p, bool trig, string phase) { Deliver(p.a, p.b, trig, phase); Deliver(p.b, p.a, trig, phase); }

        // To the collider's object and, if different, to its rigidbody's object; not to destroyed or inactive ones.
        static void Deliver(Collider2D self, Collider2D other, bool trig, string phase)
        {
            if (!self || !self.gameObject.activeInHierarchy) return;
            string msg = (trig ? "OnTrigger" : "OnCollision") + phase;
            object arg = trig ? (object)other : new Collision2D(other, self);
            GameObject go = self.gameObject;
            Rigidbody2D rb = self.attachedRigidbody;
            go.SendMessage(msg, arg, SendMessageOptions.DontRequireReceiver);
            if (rb && rb.gameObject != go) rb.gameObject.SendMessage(msg, arg, SendMessageOptions.DontRequireReceiver);
        }
    }
}
