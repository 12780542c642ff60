// Stand-in for Unity's 2D physics: rigidbodies move by their velocity, box colliders that overlap
// send OnCollisionEnter2D and then OnCollisionStay2D to both objects, and a raycast finds the
// collider under a point. The camera shows 480 x 800 world units, one unit a pixel.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;

        internal virtual bool Contains(Vector2 point) { return false; }
        internal virtual bool Overlaps(Collider2D other) { return false; }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        public Vector2 offset;

        void Bounds(out Vector3 min, out Vector3 max)
        {
            Vector3 scale = transform.lossyScale;
            Vector3 center = transform.position + Vector3.Scale(offset, scale);
            Vector3 half = new Vector3(System.Math.Abs(size.x * scale.x) / 2, System.Math.Abs(size.y * scale.y) / 2, 0);
            min = center - half;
            max = center + half;
        }

        internal override bool Contains(Vector2 point)
        {
            Vector3 min, max;
            Bounds(out min, out max);
            return point.x >= min.x && point.x <= max.x && point.y >= min.y && point.y <= max.y;
        }

        internal override bool Overlaps(Collider2D other)
        {
            BoxCollider2D box = other as BoxCollider2D;
            if (box == null) return false;
            Vector3 min, max, otherMin, otherMax;
            Bounds(out min, out max);
            box.Bounds(out otherMin, out otherMax);
            return min.x < otherMax.x && otherMin.x < max.x && min.y < otherMax.y && otherMin.y < max.y;
        }
    }

    public class Collision2D
    {
        public readonly Collider2D collider;

        internal Collision2D(Collider2D other) { collider = other; }

        public GameObject gameObject { get { return collider.gameObject; } }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point;
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;
    }

    public static class Physics2D
    {
        internal static readonly HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

        static List<Collider2D> Colliders()
        {
            return Engine.ActiveObjects().SelectMany(go => go.components.OfType<Collider2D>()).Where(c => c.enabled).ToList();
        }

        internal static void Step()
        {
            foreach (GameObject go in Engine.ActiveObjects())
            {
                Rigidbody2D body = go.GetComponent<Rigidbody2D>();
                // Velocity alone moves a body here, with no gravity, where Unity's dynamic bodies
                // fall by default.
                if (body != null) go.transform.position = go.transform.position + (Vector3)body.velocity * Time.deltaTime;
            }
            // Triggers are dropped, getting no OnTriggerEnter2D as Unity sends.
            List<Collider2D> colliders = Colliders().Where(c => !c.isTrigger).ToList();
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    // Two colliders meet here even with no Rigidbody2D on either, though Unity
                    // needs one.
                    if (a.gameObject == b.gameObject || !a.Overlaps(b)) continue;
                    (Collider2D, Collider2D) key = (a, b);
                    now.Add(key);
                    string message = contacts.Contains(key) ? "OnCollisionStay2D" : "OnCollisionEnter2D";
                    Engine.SendMessage(a.gameObject, message, new Collision2D(b));
                    Engine.SendMessage(b.gameObject, message, new Collision2D(a));
                }
            }
            // Pairs that stop overlapping just leave the set, with no OnCollisionExit2D as in
            // Unity.
            contacts.Clear();
            contacts.UnionWith(now);
        }

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            RaycastHit2D hit = new RaycastHit2D { point = origin };
            // Direction is ignored: only a collider under the origin is found, while Unity casts
            // along the ray.
            hit.collider = Colliders().FirstOrDefault(c => c.Contains(origin));
            return hit;
        }
    }

    public class Camera : Behaviour
    {
        public Color backgroundColor;
        public int pixelWidth { get { return 480; } }
        public int pixelHeight { get { return 800; } }

        public static Camera main
        {
            get
            {
                GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
                return go == null ? null : go.GetComponent<Camera>();
            }
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            return new Ray { origin = new Vector3(position.x, position.y, transform.position.z), direction = Vector3.forward };
        }
    }
}
