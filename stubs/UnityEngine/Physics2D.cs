// Stand-in for the Unity engine: 2D bodies and axis-aligned box colliders, with the collision and
// trigger messages that src/ handles.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;

        public Vector2 position
        {
            get => transform.position;
            set => transform.position = new Vector3(value.x, value.y, transform.position.z);
        }
    }

    public class Collider2D : Behaviour
    {
        private static int count;
        internal readonly int id = ++count;
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        public Vector2 offset;
    }

    public class Collision2D
    {
        public GameObject gameObject { get; internal set; }
    }

    /// <summary>
    /// One physics step a frame: bodies move by velocity, a move into a solid collider is undone
    /// and reported once a contact, then trigger pairs get enter, stay and exit.
    /// </summary>
    internal static class Physics2D
    {
        /// <summary>
        /// How far apart two colliders may stand and still count as one contact.
        /// </summary>
        private const float ContactMargin = 0.15f;
        private static HashSet<(BoxCollider2D, BoxCollider2D)> triggers = new HashSet<(BoxCollider2D, BoxCollider2D)>();
        private static readonly HashSet<(BoxCollider2D, BoxCollider2D)> contacts = new HashSet<(BoxCollider2D, BoxCollider2D)>();

        internal static void Clear()
        {
            triggers.Clear();
            contacts.Clear();
        }

        internal static void Step()
        {
            List<BoxCollider2D> colliders = Host.objects.Where(o => o.activeInHierarchy)
                .SelectMany(o => o.GetComponents<BoxCollider2D>()).Where(c => c.enabled).ToList();
            List<Rigidbody2D> bodies = Host.objects.Where(o => o.activeInHierarchy)
                .Select(o => o.GetComponent<Rigidbody2D>()).Where(b => b != null).ToList();
            foreach (Rigidbody2D body in bodies.Where(b => b.velocity.x != 0 || b.velocity.y != 0))
            {
                Vector3 from = body.transform.position;
                var before = Touching(body, colliders, 0).ToList();
                body.transform.position = from + (Vector3)(body.velocity * Time.deltaTime);
                var hits = Touching(body, colliders, 0).Except(before).ToList();
                if (hits.Count > 0)
                {
                    body.transform.position = from;
                }
                foreach (var hit in hits)
                {
                    if (!contacts.Add(hit))
                    {
                        continue;
                    }
                    Host.Send(hit.Item1.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = hit.Item2.gameObject });
                    Host.Send(hit.Item2.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = hit.Item1.gameObject });
                }
            }
            contacts.IntersectWith(bodies.SelectMany(b => Touching(b, colliders, ContactMargin)));

            var now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            foreach (BoxCollider2D own in colliders.Where(c => c.GetComponent<Rigidbody2D>() != null))
            {
                foreach (BoxCollider2D other in colliders)
                {
                    if ((own.isTrigger || other.isTrigger) && own.gameObject != other.gameObject && Overlap(own, other, 0))
                    {
                        now.Add(own.id < other.id ? (own, other) : (other, own));
                    }
                }
            }
            foreach (var pair in now)
            {
                string message = triggers.Contains(pair) ? "OnTriggerStay2D" : "OnTriggerEnter2D";
                Host.Send(pair.Item1.gameObject, message, pair.Item2);
                Host.Send(pair.Item2.gameObject, message, pair.Item1);
            }
            // A pair also ends when a collider is disabled or its object deactivated or destroyed.
            foreach (var pair in triggers.Except(now))
            {
                Host.Send(pair.Item1.gameObject, "OnTriggerExit2D", pair.Item2);
                Host.Send(pair.Item2.gameObject, "OnTriggerExit2D", pair.Item1);
            }
            triggers = now;
        }

        /// <summary>
        /// The pairs of the body's solid colliders and other objects' solid colliders within the margin.
        /// </summary>
        private static IEnumerable<(BoxCollider2D, BoxCollider2D)> Touching(Rigidbody2D body, List<BoxCollider2D> colliders, float margin)
        {
            return from own in colliders.Where(c => c.gameObject == body.gameObject && !c.isTrigger)
                   from other in colliders.Where(c => c.gameObject != body.gameObject && !c.isTrigger)
                   where Overlap(own, other, margin)
                   select (own, other);
        }

        private static bool Overlap(BoxCollider2D a, BoxCollider2D b, float margin)
        {
            Vector2 ca = (Vector2)a.transform.position + a.offset, cb = (Vector2)b.transform.position + b.offset;
            return Math.Abs(ca.x - cb.x) < (a.size.x + b.size.x) / 2 + margin
                && Math.Abs(ca.y - cb.y) < (a.size.y + b.size.y) / 2 + margin;
        }
    }
}
