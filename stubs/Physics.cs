// Stand-in for Unity's 2D physics, kept plain: bodies move by their velocity and gravity, solid
// boxes of bodies are kept out of solid boxes without a body (the ground), and boxes that start or
// stop touching send OnTriggerEnter2D / OnCollisionEnter2D / OnTriggerExit2D.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
    }

    public class Collider2D : Component
    {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        public Vector2 offset;

        internal (Vector2 min, Vector2 max) Bounds()
        {
            Vector3 s = transform.lossyScale;
            Vector3 c = transform.position + Vector3.Scale(s, offset);
            var half = new Vector2(Math.Abs(s.x * size.x) / 2, Math.Abs(s.y * size.y) / 2);
            return (new Vector2(c.x - half.x, c.y - half.y), new Vector2(c.x + half.x, c.y + half.y));
        }
    }

    public class Collision2D
    {
        public GameObject gameObject { get; internal set; }
    }

    public static class Physics2D
    {
        const float Touch = 0.001f;
        public static Vector2 gravity = new Vector2(0, -9.81f);

        static HashSet<(BoxCollider2D, BoxCollider2D)> contacts = new HashSet<(BoxCollider2D, BoxCollider2D)>();

        internal static void Reset() => contacts.Clear();

        // Objects waiting to be destroyed at the end of the frame take no part any more.
        static List<GameObject> Taking() => Engine.AllObjects().Where(g => g.activeInHierarchy && !Leaving(g)).ToList();

        static List<BoxCollider2D> Colliders(List<GameObject> objects) => objects.SelectMany(g => g.components.OfType<BoxCollider2D>()).ToList();

        static bool Leaving(GameObject go) => Engine.pendingDestroy.Contains(go) || (go.transform.parent != null && Leaving(go.transform.parent.gameObject));

        static bool HasBody(Component c) => c.gameObject.GetComponent<Rigidbody2D>() != null;

        static bool Touching(BoxCollider2D a, BoxCollider2D b, float margin)
        {
            var (amin, amax) = a.Bounds();
            var (bmin, bmax) = b.Bounds();
            return amin.x <= bmax.x + margin && bmin.x <= amax.x + margin && amin.y <= bmax.y + margin && bmin.y <= amax.y + margin;
        }

        internal static void Step()
        {
            float dt = Engine.FrameTime;
            List<GameObject> objects = Taking();
            List<BoxCollider2D> colliders = Colliders(objects);
            var bodied = new HashSet<BoxCollider2D>(colliders.Where(HasBody));
            List<BoxCollider2D> grounds = colliders.Where(c => !c.isTrigger && !bodied.Contains(c)).ToList();
            foreach (Rigidbody2D rb in objects.Select(g => g.GetComponent<Rigidbody2D>()).Where(r => r != null))
            {
                rb.velocity = rb.velocity + gravity * (rb.gravityScale * dt);
                rb.transform.position = rb.transform.position + (Vector3)(rb.velocity * dt);
                // Bodies are pushed out of bodiless solid boxes only. Two bodied solid boxes
                // overlap freely here, whereas Unity's solver separates them.
                foreach (BoxCollider2D own in colliders.Where(c => c.gameObject == rb.gameObject && !c.isTrigger))
                {
                    foreach (BoxCollider2D ground in grounds)
                    {
                        PushOut(rb, own, ground);
                    }
                }
            }

            var now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    BoxCollider2D a = colliders[i], b = colliders[j];
                    if (a.gameObject == b.gameObject || !(bodied.Contains(a) || bodied.Contains(b))) continue;
                    if (!Touching(a, b, Touch)) continue;
                    now.Add(a.GetInstanceID() < b.GetInstanceID() ? (a, b) : (b, a));
                }
            }
            var previous = contacts;
            contacts = now;
            foreach (var (a, b) in now.Where(p => !previous.Contains(p)).ToList())
            {
                if (a.isTrigger || b.isTrigger)
                {
                    Send(a, "OnTriggerEnter2D", b);
                    Send(b, "OnTriggerEnter2D", a);
                }
                else
                {
                    Send(a, "OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject });
                    Send(b, "OnCollisionEnter2D", new Collision2D { gameObject = a.gameObject });
                }
            }
            foreach (var (a, b) in previous.Where(p => !now.Contains(p)).ToList())
            {
                // OnCollisionExit2D and the Stay messages are never sent here, though Unity sends
                // them.
                if (!a.isTrigger && !b.isTrigger) continue;
                Send(a, "OnTriggerExit2D", b);
                Send(b, "OnTriggerExit2D", a);
            }
        }

        static void Send(Component to, string message, object value)
        {
            if (to.destroyed || to.gameObject.destroyed) return;
            to.gameObject.SendMessage(message, value);
        }

        // Moves the body out of the ground along the shorter way and drops its speed into it.
        static void PushOut(Rigidbody2D rb, BoxCollider2D own, BoxCollider2D ground)
        {
            if (!Touching(own, ground, -Touch)) return;
            var (amin, amax) = own.Bounds();
            var (bmin, bmax) = ground.Bounds();
            float left = amax.x - bmin.x, right = bmax.x - amin.x, down = amax.y - bmin.y, up = bmax.y - amin.y;
            float least = Math.Min(Math.Min(left, right), Math.Min(down, up));
            Vector3 p = rb.transform.position;
            Vector2 v = rb.velocity;
            if (least == up) { p.y += up; if (v.y < 0) v.y = 0; }
            else if (least == down) { p.y -= down; if (v.y > 0) v.y = 0; }
            else if (least == left) { p.x -= left; if (v.x > 0) v.x = 0; }
            else { p.x += right; if (v.x < 0) v.x = 0; }
            rb.transform.position = p;
            rb.velocity = v;
        }

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
        {
            foreach (BoxCollider2D c in Colliders(Taking()))
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                var (min, max) = c.Bounds();
                float dx = Math.Max(min.x - point.x, Math.Max(0, point.x - max.x));
                float dy = Math.Max(min.y - point.y, Math.Max(0, point.y - max.y));
                if (dx * dx + dy * dy <= radius * radius) return c;
            }
            return null;
        }
    }
}
