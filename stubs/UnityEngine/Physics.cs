// Stand-in for the 3D engine's physics, plainly: bodies move by their velocity, slowed by their drag,
// and fall under gravity;
// box colliders are world-space boxes (rotation ignored), a body landing on a static box rests on it,
// and a new overlap sends OnTriggerEnter or OnCollisionEnter to both objects.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public bool useGravity = true;
        public float mass = 1;
        public float drag;

        public void AddForce(Vector3 force)
        {
            velocity = velocity + force * (Time.deltaTime / mass);
        }
    }

    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        public Bounds bounds
        {
            get
            {
                Vector3 scale = transform.localScale;
                return new Bounds(transform.position + center, new Vector3(size.x * scale.x, size.y * scale.y, size.z * scale.z));
            }
        }
    }

    public class Collision
    {
        public Collider collider;

        public Transform transform { get { return collider.transform; } }
    }

    public struct RaycastHit
    {
        public Collider collider;

        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }

    public static class Physics
    {
        /// <summary>
        /// This is a float constant for the y axis only, whereas Unity's Physics.gravity is a
        /// settable Vector3.
        /// </summary>
        public const float gravity = -9.81f;
        const float skin = 0.001f;
        internal static readonly HashSet<Tuple<BoxCollider, BoxCollider>> touching = new HashSet<Tuple<BoxCollider, BoxCollider>>();

        static bool Overlap(Bounds a, Bounds b)
        {
            return a.min.x < b.max.x - skin && b.min.x < a.max.x - skin && a.min.y < b.max.y - skin && b.min.y < a.max.y - skin && a.min.z < b.max.z - skin && b.min.z < a.max.z - skin;
        }

        internal static void Step(float deltaTime)
        {
            List<BoxCollider> colliders = Engine.Active<BoxCollider>().ToList();
            List<BoxCollider> statics = colliders.Where(c => !c.isTrigger && c.GetComponent<Rigidbody>() == null).ToList();
            foreach (Rigidbody body in Engine.Active<Rigidbody>())
            {
                if (body.useGravity)
                {
                    body.velocity.y += gravity * deltaTime;
                }
                body.velocity = body.velocity * Math.Max(0, 1 - body.drag * deltaTime);
                BoxCollider own = body.GetComponent<BoxCollider>();
                float bottomBefore = own == null ? 0 : own.bounds.min.y;
                body.transform.position = body.transform.position + body.velocity * deltaTime;
                if (own == null || own.isTrigger || body.velocity.y > 0) continue;
                foreach (BoxCollider ground in statics)
                {
                    Bounds top = ground.bounds;
                    if (Overlap(own.bounds, top) && bottomBefore >= top.max.y - skin)
                    {
                        Vector3 position = body.transform.position;
                        position.y += top.max.y - own.bounds.min.y;
                        body.transform.position = position;
                        body.velocity.y = 0;
                    }
                }
            }
            var now = new HashSet<Tuple<BoxCollider, BoxCollider>>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    var pair = Tuple.Create(colliders[i], colliders[j]);
                    if (!Overlap(pair.Item1.bounds, pair.Item2.bounds)) continue;
                    now.Add(pair);
                    if (!touching.Contains(pair))
                    {
                        Enter(pair.Item1, pair.Item2);
                        Enter(pair.Item2, pair.Item1);
                    }
                }
            }
            touching.Clear();
            touching.UnionWith(now);
        }

        static void Enter(BoxCollider self, BoxCollider other)
        {
            if (!self.gameObject.activeInHierarchy || !other.gameObject.activeInHierarchy) return;
            // Any overlapping pair gets the message here, even two colliders with no Rigidbody
            // between them, a pair for which Unity sends neither collision nor trigger messages.
            bool trigger = self.isTrigger || other.isTrigger;
            foreach (MonoBehaviour behaviour in self.gameObject.components.OfType<MonoBehaviour>().ToList())
            {
                if (trigger)
                    Engine.Call(behaviour, "OnTriggerEnter", other);
                else
                    Engine.Call(behaviour, "OnCollisionEnter", new Collision { collider = other });
            }
        }

        /// <summary>The nearest active collider on the segment, leaving out one that holds the origin.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            // The direction is not normalized, so near counts multiples of direction, and
            // maxDistance matches Unity's world distance only for a unit-length direction.
            float best = maxDistance;
            foreach (BoxCollider collider in Engine.Active<BoxCollider>())
            {
                Bounds box = collider.bounds;
                float near = 0, far = float.MaxValue;
                bool hit = true;
                for (int axis = 0; axis < 3 && hit; axis++)
                {
                    float o = axis == 0 ? origin.x : axis == 1 ? origin.y : origin.z;
                    float d = axis == 0 ? direction.x : axis == 1 ? direction.y : direction.z;
                    float min = axis == 0 ? box.min.x : axis == 1 ? box.min.y : box.min.z;
                    float max = axis == 0 ? box.max.x : axis == 1 ? box.max.y : box.max.z;
                    if (Math.Abs(d) < 1e-6f)
                    {
                        hit = o >= min && o <= max;
                        continue;
                    }
                    float t1 = (min - o) / d, t2 = (max - o) / d;
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                    hit = near <= far;
                }
                bool inside = origin.x > box.min.x && origin.x < box.max.x && origin.y > box.min.y && origin.y < box.max.y && origin.z > box.min.z && origin.z < box.max.z;
                if (hit && !inside && near <= best)
                {
                    best = near;
                    hitInfo = new RaycastHit { collider = collider };
                }
            }
            return hitInfo.collider != null;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance)
        {
            RaycastHit hitInfo;
            return Raycast(origin, direction, out hitInfo, maxDistance);
        }
    }
}
