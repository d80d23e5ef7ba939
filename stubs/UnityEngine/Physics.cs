// Stand-in for the Unity engine: rigidbodies moved by forces, sphere colliders, triggers and raycasts.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public bool isKinematic;
        public bool useGravity = true;
        public float mass = 1;
        public float drag;
        public Vector3 velocity;
        [NonSerialized] internal Vector3 force;

        /// <summary>The force is turned by the body's rotation and applied at the next physics step.</summary>
        public void AddRelativeForce(Vector3 relativeForce) { force = force + transform.rotation * relativeForce; }
    }

    public class Collider : Component
    {
        bool isEnabled = true;
        public bool isTrigger;

        public bool enabled { get { return isEnabled; } set { isEnabled = value; } }

        internal virtual Vector3 WorldCenter { get { return transform.position; } }
        /// <summary>
        /// A collider other than a sphere is a single point in this stub, so raycasts and triggers
        /// give it no size, unlike Unity's shaped colliders.
        /// </summary>
        internal virtual float WorldRadius { get { return 0; } }

        internal Rigidbody AttachedBody
        {
            get
            {
                for (Transform t = transform; !ReferenceEquals(t, null); t = t.parent)
                {
                    Rigidbody body = t.GetComponent<Rigidbody>();
                    if (body != null) return body;
                }
                return null;
            }
        }

        internal bool Live { get { return !destroyed && isEnabled && gameObject.activeInHierarchy; } }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;

        internal override Vector3 WorldCenter { get { return transform.position + transform.rotation * Vector3.Scale(transform.lossyScale, center); } }

        internal override float WorldRadius
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
            }
        }
    }

    public struct RaycastHit
    {
        internal Collider hitCollider;

        public Collider collider { get { return hitCollider; } }
    }

    public static class Physics
    {
        /// <summary>
        /// Gravity is fixed in this stub; Unity lets Physics.gravity be set.
        /// </summary>
        static readonly Vector3 gravity = new Vector3(0, -9.81f, 0);
        static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        internal static void Reset() { touching.Clear(); }

        /// <summary>The nearest live collider the ray meets within the distance, leaving out any that holds the origin.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance)
        {
            hitInfo = default(RaycastHit);
            Vector3 d = direction.normalized;
            float best = float.MaxValue;
            foreach (Collider c in Colliders())
            {
                Vector3 toCenter = c.WorldCenter - origin;
                float r = c.WorldRadius;
                if (Vector3.Dot(toCenter, toCenter) <= r * r) continue;
                float along = Vector3.Dot(toCenter, d);
                float miss = Vector3.Dot(toCenter, toCenter) - along * along;
                if (along < 0 || miss > r * r) continue;
                float enter = along - (float)Math.Sqrt(r * r - miss);
                if (enter <= distance && enter < best)
                {
                    best = enter;
                    hitInfo.hitCollider = c;
                }
            }
            return hitInfo.hitCollider != null;
        }

        static List<Collider> Colliders()
        {
            var list = new List<Collider>();
            foreach (GameObject o in Scene.objects.ToArray())
                foreach (Component c in o.components)
                    if (c is Collider collider && collider.Live) list.Add(collider);
            return list;
        }

        /// <summary>Moves the bodies, then tells both sides of each trigger pair that starts or stops overlapping.</summary>
        internal static void Step(float dt)
        {
            foreach (GameObject o in Scene.objects.ToArray())
            {
                Rigidbody body = o.GetComponent<Rigidbody>();
                if (body == null || !o.activeInHierarchy) continue;
                if (!body.isKinematic)
                {
                    Vector3 acceleration = body.force * (1 / body.mass);
                    if (body.useGravity) acceleration = acceleration + gravity;
                    body.velocity = (body.velocity + acceleration * dt) * Math.Max(0, 1 - body.drag * dt);
                    o.transform.position = o.transform.position + body.velocity * dt;
                }
                body.force = Vector3.zero;
            }
            List<Collider> colliders = Colliders();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    // Two solid colliders never meet in this stub: they pass through each other
                    // with no contact response and no OnCollisionEnter, unlike Unity.
                    if (!a.isTrigger && !b.isTrigger) continue;
                    Rigidbody bodyA = a.AttachedBody, bodyB = b.AttachedBody;
                    if (bodyA == null && bodyB == null || bodyA == bodyB) continue;
                    float reach = a.WorldRadius + b.WorldRadius;
                    Vector3 gap = a.WorldCenter - b.WorldCenter;
                    if (Vector3.Dot(gap, gap) <= reach * reach) now.Add((a, b));
                }
            foreach (var pair in now)
                if (!touching.Contains(pair)) Notify(pair, "OnTriggerEnter");
            foreach (var pair in touching)
                if (!now.Contains(pair) && pair.Item1.Live && pair.Item2.Live) Notify(pair, "OnTriggerExit");
            touching.Clear();
            touching.UnionWith(now);
        }

        static void Notify((Collider, Collider) pair, string message)
        {
            Scene.Message(pair.Item1.gameObject, message, pair.Item2);
            Scene.Message(pair.Item2.gameObject, message, pair.Item1);
        }
    }
}
