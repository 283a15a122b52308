// Stand-in for UnityEngine.Physics (Unity 4 API), plain: every enabled collider on an active object
// is a sphere at its object's position; raycasts hit the nearest sphere and overlaps that begin
// send OnTriggerEnter or OnCollisionEnter.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// RaycastHit carries only a point and a collider. Physics works on the sphere colliders that
    /// Colliders gathers anew on each call. Contacts keeps last call's overlapping pairs in
    /// touching, so only new pairs send Enter messages, and ResetState forgets them.
    /// </summary>
    public struct RaycastHit
    {
        public Vector3 point;
        public Collider collider;

        /// <summary>The transform of the nearest Rigidbody up the hierarchy, else the collider's.</summary>
        public Transform transform
        {
            get
            {
                if (collider == null)
                {
                    return null;
                }
                Rigidbody body = collider.attachedRigidbody;
                return body != null ? body.transform : collider.transform;
            }
        }
    }

    public struct ContactPoint
    {
        public Vector3 point;
        public Vector3 normal;
    }

    public class Collision
    {
        public ContactPoint[] contacts;
    }

    public static class Physics
    {
        static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
        {
            return Raycast(origin, direction, out hitInfo, Mathf.Infinity);
        }

        /// <summary>The nearest sphere the ray enters; spheres that hold the origin are skipped.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            Vector3 dir = direction.normalized;
            float best = maxDistance;
            bool found = false;
            foreach (Collider c in Colliders())
            {
                Vector3 center = c.transform.position;
                float r = c.WorldRadius;
                Vector3 oc = origin - center;
                if (oc.sqrMagnitude <= r * r)
                {
                    continue;
                }
                float b = Vector3.Dot(oc, dir);
                float disc = b * b - (oc.sqrMagnitude - r * r);
                if (disc < 0f)
                {
                    continue;
                }
                float t = -b - Mathf.Sqrt(disc);
                if (t < 0f || t > best)
                {
                    continue;
                }
                best = t;
                found = true;
                hitInfo.point = origin + dir * t;
                hitInfo.collider = c;
            }
            return found;
        }

        static List<Collider> Colliders()
        {
            List<Collider> list = new List<Collider>();
            foreach (GameObject go in Engine.SceneObjects())
            {
                if (go.activeInHierarchy)
                {
                    foreach (Collider c in go.GetComponents<Collider>())
                    {
                        if (c.enabled)
                        {
                            list.Add(c);
                        }
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Once a frame: pairs that start to overlap, where either is a trigger, get
        /// OnTriggerEnter; else, where either has a Rigidbody, OnCollisionEnter.
        /// </summary>
        internal static void Contacts()
        {
            List<Collider> all = Colliders();
            bool[] dynamic = new bool[all.Count];
            for (int i = 0; i < all.Count; i++)
            {
                // A trigger counts here even without any Rigidbody. So two triggers, or a trigger
                // and a static collider, with no Rigidbody between them still get OnTriggerEnter.
                // Unity sends trigger messages only when a Rigidbody is involved.
                dynamic[i] = all[i].isTrigger || all[i].attachedRigidbody != null;
            }
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            List<(Collider, Collider)> begun = new List<(Collider, Collider)>();
            for (int i = 0; i < all.Count; i++)
            {
                for (int j = i + 1; j < all.Count; j++)
                {
                    if (!dynamic[i] && !dynamic[j])
                    {
                        continue;
                    }
                    Collider a = all[i], b = all[j];
                    if (a.gameObject == b.gameObject || (a.attachedRigidbody != null && a.attachedRigidbody == b.attachedRigidbody))
                    {
                        continue;
                    }
                    float reach = a.WorldRadius + b.WorldRadius;
                    if ((a.transform.position - b.transform.position).sqrMagnitude > reach * reach)
                    {
                        continue;
                    }
                    now.Add((a, b));
                    if (!touching.Contains((a, b)))
                    {
                        begun.Add((a, b));
                    }
                }
            }
            touching.Clear();
            touching.UnionWith(now);
            foreach ((Collider a, Collider b) in begun)
            {
                if (a.isTrigger || b.isTrigger)
                {
                    Deliver(a, "OnTriggerEnter", b);
                    Deliver(b, "OnTriggerEnter", a);
                }
                else
                {
                    Deliver(a, "OnCollisionEnter", Between(a, b));
                    Deliver(b, "OnCollisionEnter", Between(b, a));
                }
            }
        }

        static Collision Between(Collider self, Collider other)
        {
            Vector3 normal = (self.transform.position - other.transform.position).normalized;
            ContactPoint contact = new ContactPoint
            {
                point = other.transform.position + normal * other.WorldRadius,
                normal = normal
            };
            return new Collision { contacts = new[] { contact } };
        }

        /// <summary>To the behaviours of the collider's object and of its rigidbody's object.</summary>
        static void Deliver(Collider self, string message, object arg)
        {
            List<GameObject> receivers = new List<GameObject> { self.gameObject };
            Rigidbody body = self.attachedRigidbody;
            if (body != null && body.gameObject != self.gameObject)
            {
                receivers.Add(body.gameObject);
            }
            foreach (GameObject go in receivers)
            {
                if (!go.activeInHierarchy)
                {
                    continue;
                }
                foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
                {
                    // Only handlers that take one parameter are found here. Unity also calls an
                    // OnCollisionEnter declared without its Collision argument.
                    MethodInfo m = Messages.Find(mb.GetType(), message, 1);
                    if (m != null && !mb.m_Destroyed)
                    {
                        Engine.Guard(() => Messages.Invoke(m, mb, new[] { arg }));
                    }
                }
            }
        }

        internal static void ResetState()
        {
            touching.Clear();
        }
    }
}
