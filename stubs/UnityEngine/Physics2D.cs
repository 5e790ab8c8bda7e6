// A stand-in for the Unity engine's 2D physics, done plainly: bodies move by their velocity each
// step, point effectors push bodies inside their trigger, solid contacts send OnCollisionEnter2D
// to both sides, and overlap and ray queries run over the active, enabled colliders.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;

        internal Vector2 Center
        {
            get { Vector3 s = transform.lossyScale; return (Vector2)transform.position + new Vector2(offset.x * s.x, offset.y * s.y); }
        }
        internal float Scale { get { Vector3 s = transform.lossyScale; return Math.Max(Math.Abs(s.x), Math.Abs(s.y)); } }
        internal abstract bool OverlapsCircle(Vector2 center, float radius);
        internal abstract bool Raycast(Vector2 origin, Vector2 direction, out float distance);
        internal abstract float BoundingRadius { get; }

        internal bool Overlaps(Collider2D other)
        {
            // Two boxes are tested as one box against the other's bounding circle, so boxes can
            // touch here near a corner where Unity's exact shape test finds no contact.
            return this is CircleCollider2D ? other.OverlapsCircle(Center, BoundingRadius) : OverlapsCircle(other.Center, other.BoundingRadius);
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal override float BoundingRadius { get { return radius * Scale; } }
        internal override bool OverlapsCircle(Vector2 center, float r)
        {
            return (center - Center).magnitude <= r + BoundingRadius;
        }
        internal override bool Raycast(Vector2 origin, Vector2 d, out float distance)
        {
            Vector2 m = origin - Center;
            float r = BoundingRadius, b = Vector2.Dot(m, d), c = m.sqrMagnitude - r * r;
            distance = 0f;
            if (c <= 0f) return true;
            float disc = b * b - c;
            if (b > 0f || disc < 0f) return false;
            distance = -b - Mathf.Sqrt(disc);
            return true;
        }
    }

    /// <summary>A box of size x the object's scale, turned with the object about z.</summary>
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        Vector2 Half { get { Vector3 s = transform.lossyScale; return new Vector2(Math.Abs(size.x * s.x) / 2, Math.Abs(size.y * s.y) / 2); } }
        internal override float BoundingRadius { get { return Half.magnitude; } }
        Vector2 ToLocal(Vector2 p)
        {
            Vector3 l = Quaternion.Inverse(transform.rotation) * (Vector3)(p - Center);
            return new Vector2(l.x, l.y);
        }
        internal override bool OverlapsCircle(Vector2 center, float r)
        {
            Vector2 l = ToLocal(center), h = Half;
            Vector2 nearest = new Vector2(Mathf.Clamp(l.x, -h.x, h.x), Mathf.Clamp(l.y, -h.y, h.y));
            return (l - nearest).magnitude <= r;
        }
        internal override bool Raycast(Vector2 origin, Vector2 direction, out float distance)
        {
            Vector2 o = ToLocal(origin), d = ToLocal(origin + direction) - o, h = Half;
            float tMin = 0f, tMax = float.MaxValue;
            distance = 0f;
            float[] os = { o.x, o.y }, ds = { d.x, d.y }, hs = { h.x, h.y };
            for (int i = 0; i < 2; i++)
            {
                if (Math.Abs(ds[i]) < 1e-9f)
                {
                    if (os[i] < -hs[i] || os[i] > hs[i]) return false;
                    continue;
                }
                float t1 = (-hs[i] - os[i]) / ds[i], t2 = (hs[i] - os[i]) / ds[i];
                tMin = Math.Max(tMin, Math.Min(t1, t2));
                tMax = Math.Min(tMax, Math.Max(t1, t2));
                if (tMin > tMax) return false;
            }
            distance = tMin;
            return true;
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1f;
    }

    /// <summary>While enabled, pushes each body inside its object's trigger collider away from the
    /// object's centre by forceMagnitude per second (negative pulls).</summary>
    public class PointEffector2D : Behaviour
    {
        public float forceMagnitude;
    }

    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
    }

    public struct RaycastHit2D
    {
        public Vector2 point;
        public float distance;
        public Collider2D collider;
    }

    public static class Physics2D
    {
        internal static readonly HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

        static List<T> Active<T>() where T : Component
        {
            return Engine.SceneObjects().Where(g => g.activeInHierarchy)
                .SelectMany(g => g.components.OfType<T>()).Where(c => !c.destroyed && (!(c is Behaviour b) || b.enabled)).ToList();
        }

        public static Collider2D OverlapCircle(Vector2 point, float radius)
        {
            // Colliders on every layer are searched here, while Unity's default mask leaves out
            // the Ignore Raycast layer.
            return Active<Collider2D>().FirstOrDefault(c => c.OverlapsCircle(point, radius));
        }
        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius)
        {
            return Active<Collider2D>().Where(c => c.OverlapsCircle(point, radius)).ToArray();
        }

        /// <summary>The nearest collider on a masked layer that the ray meets, triggers included.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            Vector2 d = direction.normalized;
            RaycastHit2D best = new RaycastHit2D();
            foreach (Collider2D c in Active<Collider2D>().Where(c => ((1 << c.gameObject.layer) & layerMask) != 0))
            {
                if (c.Raycast(origin, d, out float t) && t <= distance && (best.collider == null || t < best.distance))
                    best = new RaycastHit2D { collider = c, distance = t, point = origin + d * t };
            }
            return best;
        }

        internal static void Step(float dt)
        {
            contacts.RemoveWhere(pair => pair.Item1.destroyed || pair.Item2.destroyed);
            List<Collider2D> colliders = Active<Collider2D>();
            List<PointEffector2D> effectors = Active<PointEffector2D>();
            foreach (Rigidbody2D body in Active<Rigidbody2D>())
            {
                List<Collider2D> own = body.GetComponentsInChildren<Collider2D>().ToList();
                foreach (PointEffector2D e in effectors)
                {
                    // Any enabled trigger collider on the effector's object sets the field, with
                    // no check like Unity's usedByEffector flag.
                    Collider2D field = e.gameObject.components.OfType<Collider2D>().FirstOrDefault(c => c.isTrigger && c.enabled);
                    if (field == null || !own.Any(c => c.Overlaps(field))) continue;
                    Vector2 dir = ((Vector2)body.transform.position - (Vector2)e.transform.position).normalized;
                    body.velocity += dir * (e.forceMagnitude * dt / body.mass);
                }
                // Bodies only move by their velocity: no gravity is added, unlike Unity's default
                // gravityScale of 1, and overlapping solid colliders are only reported, never
                // pushed apart as Unity's solver would.
                body.transform.position += (Vector3)(body.velocity * dt);
                foreach (Collider2D mine in own.Where(c => !c.isTrigger))
                {
                    foreach (Collider2D other in colliders.Where(c => !c.isTrigger && !own.Contains(c)))
                    {
                        if (!mine.Overlaps(other)) { contacts.Remove((mine, other)); continue; }
                        if (!contacts.Add((mine, other))) continue;
                        Collide(mine.gameObject, other);
                        Collide(other.gameObject, mine);
                    }
                }
            }
        }

        static void Collide(GameObject go, Collider2D other)
        {
            if (go.destroyed) return;
            Collision2D collision = new Collision2D { collider = other };
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList()) Engine.Call(b, "OnCollisionEnter2D", collision);
        }
    }
}
