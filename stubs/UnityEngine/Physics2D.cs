// Stand-in for the engine's 2D physics (UnityEngine): bodies, circle and box colliders, triggers, bounces, layers, OverlapPoint.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum RigidbodyType2D { Dynamic, Kinematic, Static }
    public enum ForceMode2D { Force, Impulse }

    public class Rigidbody2D : Component
    {
        RigidbodyType2D type = RigidbodyType2D.Dynamic;
        public float gravityScale = 1;
        public float mass = 1;
        public Vector2 velocity;

        /// <summary>A static body keeps no velocity.</summary>
        public RigidbodyType2D bodyType
        {
            get { return type; }
            set { type = value; if (value == RigidbodyType2D.Static) velocity = new Vector2(0, 0); }
        }

        /// <summary>Force adds force × physics step to the velocity; Impulse adds the force.</summary>
        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            if (type != RigidbodyType2D.Dynamic) return;
            velocity += (mode == ForceMode2D.Force ? force * Time.fixedDeltaTime : force) / mass;
        }
    }

    public abstract class Collider2D : Component
    {
        public bool isTrigger;
        internal override void Added() => Physics2D.colliders.Add(this);
        internal Vector2 Center => transform.position;
        internal abstract bool Contains(Vector2 p);
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        /// <summary>Radius × largest scale.</summary>
        internal float WorldRadius
        {
            get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y)); }
        }

        internal override bool Contains(Vector2 p) => Vector2.Distance(p, Center) <= WorldRadius;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal Vector2 Half
        {
            get { Vector3 s = transform.lossyScale; return new Vector2(Math.Abs(size.x * s.x) / 2, Math.Abs(size.y * s.y) / 2); }
        }

        internal override bool Contains(Vector2 p)
        {
            Vector2 d = p - Center, h = Half;
            return Math.Abs(d.x) <= h.x && Math.Abs(d.y) <= h.y;
        }
    }

    public class Collision2D
    {
        public Collision2D(GameObject other) { gameObject = other; }
        public GameObject gameObject { get; }
    }

    public static class LayerMask
    {
        /// <summary>Built-in names; the project's settings (the host) name its own layers.</summary>
        public static readonly string[] layerNames = new string[32];

        static LayerMask() { Reset(); }

        public static int NameToLayer(string layerName) => Array.IndexOf(layerNames, layerName);

        internal static void Reset()
        {
            Array.Clear(layerNames);
            layerNames[0] = "Default";
            layerNames[1] = "TransparentFX";
            layerNames[2] = "Ignore Raycast";
            layerNames[4] = "Water";
            layerNames[5] = "UI";
        }
    }

    public static class Physics2D
    {
        const float Gravity = -9.81f;
        /// <summary>Smaller than any bubble, so a flying bubble cannot pass one.</summary>
        const float MaxMove = 0.05f;

        internal static List<Collider2D> colliders = new List<Collider2D>();
        static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static readonly bool[,] ignored = new bool[32, 32];

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            ignored[layer1, layer2] = ignore;
            ignored[layer2, layer1] = ignore;
        }

        /// <summary>The active collider with the lowest z that holds the point.</summary>
        public static Collider2D OverlapPoint(Vector2 point)
        {
            // This stub checks colliders on every layer. Unity's default mask leaves out the
            // Ignore Raycast layer.
            return colliders.Where(c => Active(c) && c.Contains(point))
                .OrderBy(c => c.transform.position.z).FirstOrDefault();
        }

        static bool Active(Collider2D c) => !c.IsDead && c.gameObject.activeInHierarchy;

        internal static void Reset()
        {
            colliders = new List<Collider2D>();
            touching.Clear();
            Array.Clear(ignored);
            LayerMask.Reset();
        }

        internal static void Prune()
        {
            colliders.RemoveAll(c => c.IsDead);
            touching.RemoveWhere(p => !Active(p.Item1) || !Active(p.Item2));
        }

        /// <summary>Gravity and movement of dynamic bodies, in sub-steps, with enter events once per pair.</summary>
        internal static void Step(float dt)
        {
            Prune();
            foreach (Collider2D self in colliders.ToArray())
            {
                var body = self.GetComponent<Rigidbody2D>();
                // Only a circle collider with a dynamic body moves in this stub. Unity would also
                // move a body whose only collider is a box, and a kinematic body with a velocity.
                if (!(self is CircleCollider2D circle) || body == null || !Moving(body)) continue;
                body.velocity += new Vector2(0, Gravity * body.gravityScale * dt);
                int steps = Math.Max(1, (int)Math.Ceiling(body.velocity.magnitude * dt / MaxMove));
                for (int i = 0; i < steps && Moving(body); i++)
                {
                    body.transform.position += (Vector3)(body.velocity * (dt / steps));
                    Contacts(circle, body);
                }
            }
        }

        static bool Moving(Rigidbody2D body) => !body.IsDead && body.bodyType == RigidbodyType2D.Dynamic && body.gameObject.activeInHierarchy;

        static void Contacts(CircleCollider2D self, Rigidbody2D body)
        {
            foreach (Collider2D other in colliders.ToArray())
            {
                if (ignored[self.gameObject.layer, other.gameObject.layer] || other.gameObject == self.gameObject || !Active(other)) continue;
                var pair = (self, (Collider2D)other);
                if (!Overlap(self, other, out Vector2 normal, out float depth))
                {
                    touching.Remove(pair);
                    continue;
                }
                // Only enter messages are sent. A pair that separates is just dropped from the
                // set, and no Stay or Exit message is sent as Unity does.
                if (!touching.Add(pair)) continue;
                if (self.isTrigger || other.isTrigger)
                {
                    Engine.SendTo(self.gameObject, "OnTriggerEnter2D", other);
                    Engine.SendTo(other.gameObject, "OnTriggerEnter2D", self);
                }
                else
                {
                    body.transform.position += (Vector3)(normal * depth);
                    float along = Vector2.Dot(body.velocity, normal);
                    // The velocity is mirrored with no loss, so every solid contact is a full
                    // bounce. Unity's default material has no bounciness.
                    if (along < 0) body.velocity -= normal * (2 * along);
                    Engine.SendTo(self.gameObject, "OnCollisionEnter2D", new Collision2D(other.gameObject));
                    Engine.SendTo(other.gameObject, "OnCollisionEnter2D", new Collision2D(self.gameObject));
                }
                if (!Moving(body)) return;
            }
        }

        /// <summary>Normal points from the other collider to the circle; depth is how far the circle is inside.</summary>
        static bool Overlap(CircleCollider2D self, Collider2D other, out Vector2 normal, out float depth)
        {
            Vector2 c = self.Center;
            float r = self.WorldRadius;
            normal = new Vector2(0, 1);
            depth = 0;
            if (other is CircleCollider2D circle)
            {
                Vector2 d = c - circle.Center;
                float dist = d.magnitude, sum = r + circle.WorldRadius;
                if (dist >= sum) return false;
                if (dist > 1e-6f) normal = d / dist;
                depth = sum - dist;
                return true;
            }
            var box = (BoxCollider2D)other;
            Vector2 h = box.Half, rel = c - box.Center;
            var closest = new Vector2(Math.Clamp(rel.x, -h.x, h.x), Math.Clamp(rel.y, -h.y, h.y));
            Vector2 off = rel - closest;
            float distance = off.magnitude;
            if (distance > 1e-6f)
            {
                if (distance >= r) return false;
                normal = off / distance;
                depth = r - distance;
                return true;
            }
            float px = h.x - Math.Abs(rel.x), py = h.y - Math.Abs(rel.y);
            if (px < py) { normal = new Vector2(Math.Sign(rel.x) == 0 ? 1 : Math.Sign(rel.x), 0); depth = px + r; }
            else { normal = new Vector2(0, Math.Sign(rel.y) == 0 ? 1 : Math.Sign(rel.y)); depth = py + r; }
            return true;
        }
    }
}
