// Stand-in for the Unity engine's 2D physics: plain bodies that move by their velocity under
// gravity, axis-aligned colliders, enter messages and resting on top. Not Unity's code.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1f;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;

        public Rigidbody2D attachedRigidbody { get { return GetComponentInParent<Rigidbody2D>(); } }

        internal Vector2 center
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return (Vector2)transform.position + new Vector2(offset.x * s.x, offset.y * s.y);
            }
        }

        internal virtual Vector2 extents { get { return new Vector2(); } }

        internal virtual bool Overlaps(Vector2 point, float radius, float tolerance)
        {
            Vector2 c = center, e = extents;
            float dx = Math.Max(Math.Abs(point.x - c.x) - e.x, 0f), dy = Math.Max(Math.Abs(point.y - c.y) - e.y, 0f);
            return dx * dx + dy * dy <= (radius + tolerance) * (radius + tolerance);
        }

        internal virtual bool Overlaps(Collider2D other, float tolerance)
        {
            if (other is CircleCollider2D circle) return Overlaps(circle.center, circle.worldRadius, tolerance);
            Vector2 a = center, b = other.center, ea = extents, eb = other.extents;
            return Math.Abs(a.x - b.x) < ea.x + eb.x + tolerance && Math.Abs(a.y - b.y) < ea.y + eb.y + tolerance;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);

        internal override Vector2 extents
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return new Vector2(Math.Abs(size.x * s.x) / 2f, Math.Abs(size.y * s.y) / 2f);
            }
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal float worldRadius
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y));
            }
        }

        internal override Vector2 extents { get { return new Vector2(worldRadius, worldRadius); } }

        internal override bool Overlaps(Vector2 point, float radius, float tolerance)
        {
            float r = worldRadius + radius + tolerance;
            Vector2 d = point - center;
            return d.x * d.x + d.y * d.y <= r * r;
        }

        internal override bool Overlaps(Collider2D other, float tolerance)
        {
            return other.Overlaps(center, worldRadius, tolerance);
        }
    }

    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
        public GameObject gameObject { get { return collider.gameObject; } }
    }

    public static class Physics2D
    {
        const float Touching = 0.01f;

        public static Vector2 gravity = new Vector2(0f, -9.81f);

        internal static readonly HashSet<Tuple<Collider2D, Collider2D>> contacts = new HashSet<Tuple<Collider2D, Collider2D>>();

        /// <summary>The first collider in the layer mask that the circle overlaps.</summary>
        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
        {
            return Colliders().FirstOrDefault(c => (layerMask & (1 << c.gameObject.layer)) != 0 && c.Overlaps(point, radius, 0f));
        }

        public static Collider2D OverlapPoint(Vector2 point, int layerMask) { return OverlapCircle(point, 0f, layerMask); }

        static Collider2D[] Colliders()
        {
            return Engine.SceneObjects().SelectMany(g => g.components.OfType<Collider2D>()).Where(c => c.enabled).ToArray();
        }

        internal static void Step(float dt)
        {
            foreach (Rigidbody2D body in Engine.SceneObjects().SelectMany(g => g.components.OfType<Rigidbody2D>()).ToArray())
            {
                body.velocity = body.velocity + gravity * (body.gravityScale * dt);
                body.transform.position = body.transform.position + (Vector3)(body.velocity * dt);
            }

            Collider2D[] colliders = Colliders();
            Rigidbody2D[] bodies = colliders.Select(c => c.attachedRigidbody).ToArray();
            var now = new HashSet<Tuple<Collider2D, Collider2D>>();
            var entered = new List<Tuple<Collider2D, Collider2D>>();
            for (int i = 0; i < colliders.Length; i++)
            {
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    if ((bodies[i] == null && bodies[j] == null) || bodies[i] == bodies[j]) continue;
                    Collider2D a = colliders[i], b = colliders[j];
                    var pair = Tuple.Create(a, b);
                    bool known = contacts.Contains(pair);
                    if (!a.Overlaps(b, known ? Touching : 0f)) continue;
                    now.Add(pair);
                    if (!known) entered.Add(pair);
                    if (!a.isTrigger && !b.isTrigger)
                    {
                        Rest(bodies[i], a, b);
                        Rest(bodies[j], b, a);
                    }
                }
            }
            contacts.Clear();
            contacts.UnionWith(now);

            // Only enter messages go out; Unity also sends the Stay and Exit messages for triggers
            // and collisions.
            foreach (var pair in entered)
            {
                Collider2D a = pair.Item1, b = pair.Item2;
                if (a.isTrigger || b.isTrigger)
                {
                    Send(a, "OnTriggerEnter2D", b);
                    Send(b, "OnTriggerEnter2D", a);
                }
                else
                {
                    Send(a, "OnCollisionEnter2D", new Collision2D { collider = b });
                    Send(b, "OnCollisionEnter2D", new Collision2D { collider = a });
                }
            }
        }

        // A falling body comes to rest on top of what it hit, its vertical speed cleared.
        static void Rest(Rigidbody2D body, Collider2D mine, Collider2D other)
        {
            // Only a body above the other and not moving upward is pushed out, and only upward;
            // Unity's solver also separates bodies sideways and from below.
            if (body == null || body.velocity.y > 0f || mine.center.y <= other.center.y) return;
            float top = other.center.y + other.extents.y;
            float bottom = mine.center.y - mine.extents.y;
            if (bottom < top) body.transform.position = body.transform.position + new Vector3(0f, top - bottom, 0f);
            body.velocity = new Vector2(body.velocity.x, 0f);
        }

        static void Send(Collider2D target, string message, object argument)
        {
            if (target.destroyed || target.gameObject.destroyed) return;
            foreach (MonoBehaviour m in target.gameObject.components.OfType<MonoBehaviour>().ToArray())
            {
                if (!m.destroyed) Engine.Call(m, message, new[] { argument });
            }
        }
    }
}
