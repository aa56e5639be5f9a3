// Stand-in for Unity's physics (UnityEngine): every collider is a sphere, contacts are found each
// frame and reported as Unity reports them, and rays hit spheres. No forces or bodies are
// simulated; WheelColliders take no part in contacts.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Behaviour
    {
        public bool isTrigger;
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
    }

    public class WheelCollider : Collider
    {
        public float radius = 0.5f;

        /// <summary>True, with that collider, when one lies straight below the wheel within its radius.</summary>
        public bool GetGroundHit(out WheelHit hit)
        {
            bool grounded = Physics.Raycast(transform.position, new Vector3(0, -1, 0), out RaycastHit ray, radius);
            hit = new WheelHit { collider = ray.collider };
            return grounded;
        }
    }

    public struct WheelHit
    {
        public Collider collider;
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Transform transform => collider.transform;
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
    }

    public static class Physics
    {
        static HashSet<(SphereCollider, SphereCollider)> touching = new HashSet<(SphereCollider, SphereCollider)>();

        static List<SphereCollider> Live() => GameObject.all.Where(g => g.activeInHierarchy)
            .SelectMany(g => g.components.OfType<SphereCollider>()).Where(c => c.enabled).ToList();

        /// <summary>The nearest sphere that the ray meets within maxDistance, skipping those that hold its start.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            direction = direction * (1 / direction.magnitude);
            foreach (SphereCollider s in Live())
            {
                Vector3 to = s.transform.position - origin;
                float along = Vector3.Dot(to, direction);
                float room = s.radius * s.radius - (Vector3.Dot(to, to) - along * along);
                if (to.magnitude <= s.radius || room < 0) continue;
                float distance = along - (float)Math.Sqrt(room);
                if (distance >= 0 && distance <= maxDistance)
                {
                    maxDistance = distance;
                    hitInfo.collider = s;
                }
            }
            return hitInfo.collider != null;
        }

        /// <summary>Sends OnTriggerEnter or OnCollisionEnter to both sides of each new overlap, and
        /// OnTriggerExit when a trigger overlap ends.</summary>
        internal static void Contacts()
        {
            List<SphereCollider> live = Live();
            var now = new HashSet<(SphereCollider, SphereCollider)>();
            for (int i = 0; i < live.Count; i++)
                for (int j = i + 1; j < live.Count; j++)
                {
                    SphereCollider a = live[i], b = live[j];
                    if ((a.transform.position - b.transform.position).magnitude >= a.radius + b.radius) continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b))) continue;
                    if (a.isTrigger || b.isTrigger)
                    {
                        a.SendMessage("OnTriggerEnter", b);
                        b.SendMessage("OnTriggerEnter", a);
                    }
                    else
                    {
                        a.SendMessage("OnCollisionEnter", new Collision { gameObject = b.gameObject });
                        b.SendMessage("OnCollisionEnter", new Collision { gameObject = a.gameObject });
                    }
                }
            foreach ((SphereCollider a, SphereCollider b) in touching)
                if (!now.Contains((a, b)) && (a.isTrigger || b.isTrigger) && live.Contains(a) && live.Contains(b))
                {
                    a.SendMessage("OnTriggerExit", b);
                    b.SendMessage("OnTriggerExit", a);
                }
            touching = now;
        }
    }
}
