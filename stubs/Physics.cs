// Stand-in for Unity: plain 2D physics. Gravity, landing on floors (colliders without a body, from above),
// trigger enter and exit, and circle overlaps by layer. No walls, no pushing between bodies.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum RigidbodyType2D
    {
        Dynamic,
        Kinematic,
        Static
    }

    [Flags]
    public enum RigidbodyConstraints2D
    {
        None = 0,
        FreezePositionX = 1,
        FreezePositionY = 2,
        FreezeRotation = 4
    }

    public enum ForceMode2D
    {
        Force,
        Impulse
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1f;
        public RigidbodyConstraints2D constraints;
        public RigidbodyType2D bodyType;

        // Mass 1: a force acts for one frame, an impulse at once
        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force) => velocity += mode == ForceMode2D.Impulse ? force : force * Time.deltaTime;
    }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;

        internal abstract Vector2[] Outline();

        public Bounds bounds
        {
            get
            {
                Vector2[] outline = Outline();
                float left = outline.Min(p => p.x), right = outline.Max(p => p.x);
                float bottom = outline.Min(p => p.y), top = outline.Max(p => p.y);
                Vector3 scale = transform.localScale;
                Vector3 center = transform.position + new Vector3((left + right) / 2 * scale.x, (bottom + top) / 2 * scale.y, 0);
                return new Bounds(center, new Vector3((right - left) * Mathf.Abs(scale.x), (top - bottom) * Mathf.Abs(scale.y), 0));
            }
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one; // host side

        internal override Vector2[] Outline() => new[] { size * -0.5f, size * 0.5f };
    }

    public class PolygonCollider2D : Collider2D
    {
        Vector2[] path = new Vector2[0];

        public Vector2[] points
        {
            get => (Vector2[])path.Clone();
            set => path = (Vector2[])value.Clone();
        }

        internal override Vector2[] Outline() => path.Length > 0 ? path : new Vector2[1];
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    public struct Bounds
    {
        public Vector3 center;
        public Vector3 extents;

        public Bounds(Vector3 center, Vector3 size)
        {
            this.center = center;
            extents = size * 0.5f;
        }

        public Vector3 min => center - extents;
        public Vector3 max => center + extents;

        public bool Intersects(Bounds other) => Mathf.Abs(center.x - other.center.x) <= extents.x + other.extents.x && Mathf.Abs(center.y - other.center.y) <= extents.y + other.extents.y;
    }

    public struct LayerMask
    {
        public static string[] layers = new string[32]; // host side: the project's layer names by number

        public int value;

        public static int NameToLayer(string layerName) => Array.IndexOf(layers, layerName);
        public static int GetMask(params string[] layerNames) => layerNames.Select(NameToLayer).Where(l => l >= 0).Aggregate(0, (mask, l) => mask | 1 << l);
        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public static class Physics2D
    {
        static HashSet<(GameObject, GameObject)> resting = new HashSet<(GameObject, GameObject)>();
        static HashSet<(Collider2D, Collider2D)> inside = new HashSet<(Collider2D, Collider2D)>();

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask)
        {
            // Distance is measured to each collider's bounding box here, where Unity tests the
            // collider's own shape, such as a polygon's outline.
            return Colliders().Where(c => (layerMask & 1 << c.gameObject.layer) != 0 && Distance(c.bounds, point) <= radius).ToArray();
        }

        static float Distance(Bounds bounds, Vector2 point)
        {
            Vector2 nearest = new Vector2(Math.Clamp(point.x, bounds.min.x, bounds.max.x), Math.Clamp(point.y, bounds.min.y, bounds.max.y));
            return Vector2.Distance(point, nearest);
        }

        /// <summary>
        /// Colliders whose enabled field is false still count here; Unity leaves disabled colliders
        /// out of queries and contacts.
        /// </summary>
        static List<Collider2D> Colliders() => Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Collider2D>()).ToList();

        static bool HasBody(Collider2D collider) => collider.GetComponent<Rigidbody2D>() != null;

        internal static void Clear()
        {
            resting.Clear();
            inside.Clear();
        }

        // One step: bodies fall and move, land on floors; then collision and trigger messages
        internal static void Step()
        {
            List<Collider2D> colliders = Colliders();
            List<Collider2D> floors = colliders.Where(c => !c.isTrigger && !HasBody(c)).ToList();
            HashSet<(GameObject, GameObject)> touching = new HashSet<(GameObject, GameObject)>();
            foreach (Rigidbody2D body in Engine.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Rigidbody2D>()).Where(b => b != null).ToList())
            {
                Move(body, floors, touching);
            }
            // Only enter messages are sent for collisions here; Unity also sends OnCollisionStay2D
            // and OnCollisionExit2D.
            foreach ((GameObject body, GameObject floor) in touching.Except(resting))
            {
                Engine.Send(body, "OnCollisionEnter2D", new Collision2D { gameObject = floor });
                Engine.Send(floor, "OnCollisionEnter2D", new Collision2D { gameObject = body });
            }
            resting = touching;

            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    if ((a.isTrigger || b.isTrigger) && (HasBody(a) || HasBody(b)) && a.gameObject != b.gameObject && a.bounds.Intersects(b.bounds))
                    {
                        now.Add((a, b));
                    }
                }
            }
            foreach ((Collider2D a, Collider2D b) in now.Except(inside))
            {
                Engine.Send(a.gameObject, "OnTriggerEnter2D", b);
                Engine.Send(b.gameObject, "OnTriggerEnter2D", a);
            }
            foreach ((Collider2D a, Collider2D b) in inside.Except(now))
            {
                Engine.Send(a.gameObject, "OnTriggerExit2D", b);
                Engine.Send(b.gameObject, "OnTriggerExit2D", a);
            }
            inside = now;
        }

        static void Move(Rigidbody2D body, List<Collider2D> floors, HashSet<(GameObject, GameObject)> touching)
        {
            Vector2 velocity = body.velocity;
            // Gravity acts on every body here whatever its bodyType, with a fixed strength of
            // 9.81; Unity leaves Kinematic and Static bodies unmoved by gravity and takes the
            // strength from Physics2D.gravity.
            velocity.y -= 9.81f * body.gravityScale * Time.deltaTime;
            if ((body.constraints & RigidbodyConstraints2D.FreezePositionX) != 0)
            {
                velocity.x = 0;
            }
            if ((body.constraints & RigidbodyConstraints2D.FreezePositionY) != 0)
            {
                velocity.y = 0;
            }
            body.velocity = velocity;
            Collider2D own = body.gameObject.components.OfType<Collider2D>().FirstOrDefault(c => !c.isTrigger);
            float bottomBefore = own == null ? 0 : own.bounds.min.y;
            body.transform.position += (Vector3)(velocity * Time.deltaTime);
            if (own == null || velocity.y > 0)
            {
                return;
            }
            // A body that comes down onto a floor is set on top of it
            foreach (Collider2D floor in floors)
            {
                Bounds self = own.bounds, under = floor.bounds;
                if (Mathf.Abs(self.center.x - under.center.x) < self.extents.x + under.extents.x && bottomBefore >= under.max.y - 0.01f && self.min.y <= under.max.y)
                {
                    body.transform.position += new Vector3(0, under.max.y - self.min.y, 0);
                    body.velocity = new Vector2(body.velocity.x, 0);
                    touching.Add((body.gameObject, floor.gameObject));
                }
            }
        }
    }
}
