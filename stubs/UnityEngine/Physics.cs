// Stand-in for the Unity engine: 2D colliders, rigidbodies, contact messages and ray casts.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public abstract class Collider2D : Component
    {
        public bool isTrigger;
        /// <summary>Half the width and height of the box it covers, before the object's scale.</summary>
        protected abstract Vector2 HalfSize { get; }

        internal (float minX, float minY, float maxX, float maxY) Bounds()
        {
            // The box ignores the object's rotation, unlike Unity, where a 2D collider turns with
            // its transform.
            Vector3 p = transform.position, s = transform.localScale;
            float hx = HalfSize.x * Math.Abs(s.x), hy = HalfSize.y * Math.Abs(s.y);
            return (p.x - hx, p.y - hy, p.x + hx, p.y + hy);
        }

        internal bool Contains(Vector2 point)
        {
            var b = Bounds();
            return point.x >= b.minX && point.x <= b.maxX && point.y >= b.minY && point.y <= b.maxY;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        protected override Vector2 HalfSize => size * 0.5f;
    }

    /// <summary>Checked as its bounding box.</summary>
    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        protected override Vector2 HalfSize => new Vector2(radius, radius);
    }

    public enum ForceMode2D { Force, Impulse }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1;
        public float gravityScale = 1;

        public void AddForce(Vector2 force, ForceMode2D mode)
        {
            velocity += force * (mode == ForceMode2D.Impulse ? 1 / mass : Time.deltaTime / mass);
        }
    }

    public class Collision2D
    {
        public GameObject gameObject { get; internal set; }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point;
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);
        internal static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        internal static Collider2D[] Live() => Object.FindObjectsOfType<Collider2D>();

        /// <summary>Moves rigidbodies, then sends the enter message for each pair that starts to touch.</summary>
        internal static void Step(float dt)
        {
            foreach (Rigidbody2D body in Object.FindObjectsOfType<Rigidbody2D>())
            {
                body.velocity += gravity * body.gravityScale * dt;
                body.transform.position += (Vector3)(body.velocity * dt);
            }
            Collider2D[] live = Live();
            var bounds = Array.ConvertAll(live, c => c.Bounds());
            var now = new List<(Collider2D, Collider2D)>();
            for (int i = 0; i < live.Length; i++)
                for (int j = i + 1; j < live.Length; j++)
                    if (Overlap(bounds[i], bounds[j]))
                        now.Add((live[i], live[j]));
            var started = now.FindAll(pair => !touching.Contains(pair));
            touching = new HashSet<(Collider2D, Collider2D)>(now);
            // Only enter messages are sent; Unity also sends stay and exit messages, which never
            // come here.
            foreach (var (a, b) in started)
            {
                if (!a.gameObject.live || !b.gameObject.live)
                    continue;
                // Any two overlapping colliders get messages, even with no Rigidbody2D on either,
                // unlike Unity, which needs a Rigidbody2D on at least one of them.
                if (a.isTrigger || b.isTrigger)
                {
                    Engine.SendAll(Behaviours(a), "OnTriggerEnter2D", b);
                    Engine.SendAll(Behaviours(b), "OnTriggerEnter2D", a);
                }
                else
                {
                    Engine.SendAll(Behaviours(a), "OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject });
                    Engine.SendAll(Behaviours(b), "OnCollisionEnter2D", new Collision2D { gameObject = a.gameObject });
                }
            }
        }

        internal static MonoBehaviour[] Behaviours(Collider2D c) =>
            c.gameObject.components.FindAll(x => x is MonoBehaviour).ConvertAll(x => (MonoBehaviour)x).ToArray();

        static bool Overlap((float minX, float minY, float maxX, float maxY) a, (float minX, float minY, float maxX, float maxY) b) =>
            a.minX < b.maxX && b.minX < a.maxX && a.minY < b.maxY && b.minY < a.maxY;

        /// <summary>The nearest live collider on the ray whose layer the mask keeps; a ray that
        /// starts inside a collider hits it where it starts.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            float length = MathF.Sqrt(direction.x * direction.x + direction.y * direction.y);
            Vector2 d = direction * (1 / length);
            var hit = new RaycastHit2D();
            float nearest = float.MaxValue;
            foreach (Collider2D c in Live())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0)
                    continue;
                var b = c.Bounds();
                float enter = 0, exit = distance;
                if (!Slab(origin.x, d.x, b.minX, b.maxX, ref enter, ref exit) || !Slab(origin.y, d.y, b.minY, b.maxY, ref enter, ref exit))
                    continue;
                if (enter < nearest)
                {
                    nearest = enter;
                    hit = new RaycastHit2D { collider = c, point = origin + d * enter };
                }
            }
            return hit;
        }

        static bool Slab(float start, float dir, float min, float max, ref float enter, ref float exit)
        {
            if (Math.Abs(dir) < 1e-6f)
                return start >= min && start <= max;
            float t1 = (min - start) / dir, t2 = (max - start) / dir;
            enter = Math.Max(enter, Math.Min(t1, t2));
            exit = Math.Min(exit, Math.Max(t1, t2));
            return enter <= exit;
        }
    }
}
