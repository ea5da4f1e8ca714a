// Stand-in for the Unity engine (not Unity): plain 2D physics. Colliders are boxes (a circle is
// its square), Raycast with a zero direction is a point test, bodies that are not kinematic move
// by velocity and gravity, and overlapping colliders where one side has a Rigidbody2D get the
// trigger messages.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode2D { Force, Impulse }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1, mass = 1;
        public bool isKinematic;
        public void AddForce(Vector2 force) { AddForce(force, ForceMode2D.Force); }
        public void AddForce(Vector2 force, ForceMode2D mode)
        {
            velocity += force / mass * (mode == ForceMode2D.Force ? Physics2D.step : 1f);
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        internal virtual Vector2 Extent { get { return new Vector2(0.5f, 0.5f); } }
        public Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                Vector2 e = Extent;
                return new Bounds(transform.position + (Vector3)offset, new Vector3(e.x * 2 * Mathf.Abs(s.x), e.y * 2 * Mathf.Abs(s.y), 0));
            }
        }
        public Rigidbody2D attachedRigidbody { get { return GetComponentInParent<Rigidbody2D>(); } }
    }
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        internal override Vector2 Extent { get { return size * 0.5f; } }
    }
    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal override Vector2 Extent { get { return new Vector2(radius, radius); } }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point;
        public Transform transform { get { return collider == null ? null : collider.transform; } }
        public static implicit operator bool(RaycastHit2D h) { return h.collider != null; }
    }

    public static class Physics2D
    {
        internal const float step = 0.02f;
        public static Vector2 gravity = new Vector2(0, -9.81f);
        static HashSet<KeyValuePair<Collider2D, Collider2D>> touching = new HashSet<KeyValuePair<Collider2D, Collider2D>>();

        static List<Collider2D> Colliders()
        {
            return Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider2D>()).Where(c => c.enabled).ToList();
        }

        /// With a zero direction: the collider that holds the point, the nearest to the camera (lowest z).
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            // The direction is never read, so a non-zero one still gives only this point test,
            // where Unity casts along it.
            List<Collider2D> hits = Colliders().Where(c => Holds(c.bounds, origin)).ToList();
            hits.Reverse(); // among equals, the one made last lies on top
            Collider2D hit = hits.OrderBy(c => c.transform.position.z).FirstOrDefault();
            return new RaycastHit2D { collider = hit, point = origin };
        }

        static bool Holds(Bounds b, Vector2 p) { return b.size.x > 0 && b.size.y > 0 && b.Contains(p); }

        static bool Overlap(Bounds a, Bounds b)
        {
            return a.size.x > 0 && b.size.x > 0 && a.min.x <= b.max.x && b.min.x <= a.max.x && a.min.y <= b.max.y && b.min.y <= a.max.y;
        }

        internal static void Simulate()
        {
            foreach (Rigidbody2D rb in Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Rigidbody2D>()).ToList())
            {
                if (rb.isKinematic) continue;
                rb.velocity += gravity * rb.gravityScale * Time.deltaTime;
                rb.transform.position += (Vector3)(rb.velocity * Time.deltaTime);
            }
            var now = new HashSet<KeyValuePair<Collider2D, Collider2D>>();
            List<Collider2D> all = Colliders();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider2D a = all[i], b = all[j];
                    // Solid pairs are skipped entirely: no OnCollisionEnter2D messages and no
                    // pushing apart, unlike Unity, which resolves contacts between non-trigger
                    // colliders.
                    if (a.gameObject == b.gameObject || (!a.isTrigger && !b.isTrigger)) continue;
                    if ((a.attachedRigidbody == null && b.attachedRigidbody == null) || !Overlap(a.bounds, b.bounds)) continue;
                    var pair = new KeyValuePair<Collider2D, Collider2D>(a, b);
                    now.Add(pair);
                    Tell(a, b, touching.Contains(pair) ? "OnTriggerStay2D" : "OnTriggerEnter2D");
                }
            foreach (var gone in touching.Where(p => !now.Contains(p))) if (gone.Key != null && gone.Value != null) Tell(gone.Key, gone.Value, "OnTriggerExit2D");
            touching = now;
        }

        static void Tell(Collider2D a, Collider2D b, string message)
        {
            foreach (Component c in a.gameObject.components.ToList()) if (b != null && a != null) Engine.Send(c, message, b);
            foreach (Component c in b.gameObject.components.ToList()) if (b != null && a != null) Engine.Send(c, message, a);
        }
    }
}
