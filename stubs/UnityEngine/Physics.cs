// Stand-in for the Unity engine, written from this project's calls: plain 2D physics without a solver.
// Colliders are axis-aligned boxes; bodies fall, move by their velocity and land on colliders without
// a body; touching colliders get the contact messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode2D { Force, Impulse }

    public class Collider2D : Behaviour
    {
        /// <summary>
        /// Size and offset are on every collider in this stub, so a PolygonCollider2D is measured
        /// as an axis-aligned box too; in Unity only BoxCollider2D has a size, and a polygon
        /// collider follows its points.
        /// </summary>
        public Vector2 size = new Vector2(1, 1);
        public Vector2 offset;

        /// <summary>
        /// The body of the object or of its nearest parent that has one.
        /// </summary>
        public Rigidbody2D attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                    if (t.GetComponent<Rigidbody2D>() != null)
                        return t.GetComponent<Rigidbody2D>();
                return null;
            }
        }

        internal Bounds Box()
        {
            // Rotation is left out of the box here, unlike Unity, where a box collider turns with
            // its transform.
            Vector3 s = transform.lossyScale;
            return new Bounds(transform.position + Vector3.Scale(offset, s),
                new Vector3(size.x * Math.Abs(s.x), size.y * Math.Abs(s.y), 0));
        }
    }

    public class BoxCollider2D : Collider2D { }

    public class PolygonCollider2D : Collider2D { }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
        public float mass = 1;

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            velocity += force * ((mode == ForceMode2D.Impulse ? 1 : Time.fixedDeltaTime) / mass);
        }
    }

    public class Collision2D
    {
        public GameObject gameObject { get; internal set; }
    }

    public struct RaycastHit2D
    {
        public Vector2 point;
        public float distance;
        public Collider2D collider;
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);
        const float Touch = 1e-3f;
        internal static readonly HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

        static List<Collider2D> Colliders(IEnumerable<GameObject> scene)
        {
            return Engine.Alive(scene)
                .SelectMany(g => g.components.OfType<Collider2D>()).Where(c => c.enabled).ToList();
        }

        static bool Overlap(Bounds a, Bounds b, float margin)
        {
            return a.min.x < b.max.x + margin && b.min.x < a.max.x + margin
                && a.min.y < b.max.y + margin && b.min.y < a.max.y + margin;
        }

        internal static void Simulate(List<GameObject> scene)
        {
            List<Collider2D> colliders = Colliders(scene);
            List<Collider2D> statics = colliders.Where(c => c.attachedRigidbody == null).ToList();
            // Only a body coming down onto a collider without a body is stopped in this stub;
            // bodies pass sideways through such colliders and through one another, whereas Unity's
            // solver resolves all of these contacts.
            foreach (Collider2D own in colliders.Where(c => c.GetComponent<Rigidbody2D>() != null))
            {
                Rigidbody2D body = own.GetComponent<Rigidbody2D>();
                float before = own.Box().min.y;
                body.velocity += gravity * (body.gravityScale * Time.fixedDeltaTime);
                own.transform.position += (Vector3)(body.velocity * Time.fixedDeltaTime);
                Bounds box = own.Box();
                // Lands on the highest collider without a body that it came down onto from above.
                float? top = null;
                foreach (Collider2D s in statics)
                {
                    Bounds b = s.Box();
                    if (body.velocity.y <= 0 && before >= b.max.y - Touch && Overlap(box, b, -Touch))
                        top = Math.Max(top ?? b.max.y, b.max.y);
                }
                if (top != null)
                {
                    own.transform.position += new Vector3(0, top.Value - box.min.y, 0);
                    body.velocity = Vector2.zero;
                }
            }

            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Rigidbody2D a = colliders[i].attachedRigidbody, b = colliders[j].attachedRigidbody;
                    if (a != b && Overlap(colliders[i].Box(), colliders[j].Box(), Touch))
                        now.Add((colliders[i], colliders[j]));
                }
            foreach (var pair in now)
                Contact(pair, contacts.Contains(pair) ? "OnCollisionStay2D" : "OnCollisionEnter2D");
            foreach (var pair in contacts.Where(p => !now.Contains(p)).ToList())
                Contact(pair, "OnCollisionExit2D");
            contacts.Clear();
            contacts.UnionWith(now);
        }

        static void Contact((Collider2D, Collider2D) pair, string message)
        {
            Engine.Send(pair.Item1.gameObject, message, Other(pair.Item2));
            Engine.Send(pair.Item2.gameObject, message, Other(pair.Item1));
        }

        static Collision2D Other(Collider2D c)
        {
            return new Collision2D { gameObject = c.attachedRigidbody?.gameObject ?? c.gameObject };
        }

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius)
        {
            return Colliders(Engine.Live()).Where(c =>
            {
                Bounds b = c.Box();
                float dx = Math.Max(Math.Max(b.min.x - point.x, point.x - b.max.x), 0);
                float dy = Math.Max(Math.Max(b.min.y - point.y, point.y - b.max.y), 0);
                return dx * dx + dy * dy <= radius * radius;
            }).ToArray();
        }

        /// <summary>
        /// The nearest box that the ray meets; a ray that starts inside a box meets it at once.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            Vector3 d = ((Vector3)direction).normalized;
            var hit = new RaycastHit2D { distance = float.MaxValue };
            foreach (Collider2D c in Colliders(Engine.Live()))
            {
                Bounds b = c.Box();
                float near = 0, far = float.MaxValue;
                if (!Slab(origin.x, d.x, b.min.x, b.max.x, ref near, ref far)
                    || !Slab(origin.y, d.y, b.min.y, b.max.y, ref near, ref far) || near >= hit.distance)
                    continue;
                hit = new RaycastHit2D { distance = near, collider = c, point = (Vector3)origin + d * near };
            }
            if (hit.collider == null)
                hit.distance = 0;
            return hit;
        }

        static bool Slab(float o, float d, float min, float max, ref float near, ref float far)
        {
            if (Math.Abs(d) < 1e-9f)
                return o >= min && o <= max;
            float t1 = (min - o) / d, t2 = (max - o) / d;
            near = Math.Max(near, Math.Min(t1, t2));
            far = Math.Min(far, Math.Max(t1, t2));
            return near <= far;
        }
    }
}
