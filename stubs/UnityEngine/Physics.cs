// A stand-in for the Unity engine: plain physics. Every collider is an axis-aligned box, rigidbodies
// fall under gravity and are pushed out of solid boxes, and triggers report the boxes that enter.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Vector3 size = Vector3.one;

        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    if (t.GetComponent<Rigidbody>() != null) return t.GetComponent<Rigidbody>();
                }
                return null;
            }
        }

        internal Vector3 half
        {
            get
            {
                Vector3 s = Vector3.Scale(size, transform.lossyScale) / 2;
                return new Vector3(MathF.Abs(s.x), MathF.Abs(s.y), MathF.Abs(s.z));
            }
        }

        // How deep the two boxes overlap on each axis, and which way this one lies from the other.
        internal bool Overlaps(Collider other, out Vector3 depth, out Vector3 offset)
        {
            offset = transform.position - other.transform.position;
            Vector3 h = half + other.half;
            depth = new Vector3(h.x - MathF.Abs(offset.x), h.y - MathF.Abs(offset.y), h.z - MathF.Abs(offset.z));
            return depth.x > 0 && depth.y > 0 && depth.z > 0;
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool useGravity = true;
        public float mass = 1f;
        internal Vector3 force;

        public Vector3 position
        {
            get => transform.position;
            set => transform.position = value;
        }

        public void AddForce(Vector3 force) => this.force += force;
    }

    public class Collision
    {
        public Collider collider;
        public Transform transform => collider.transform;
    }

    public static class Physics
    {
        static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>(), touching = new HashSet<(Collider, Collider)>();

        static List<Collider> Colliders() => Engine.Live<Collider>().Where(c => c.enabled).ToList();

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance) => Raycast(origin, direction, out _, maxDistance);
        public static bool Raycast(Ray ray, float maxDistance) => Raycast(ray.origin, ray.direction, out _, maxDistance);
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity) => Raycast(ray.origin, ray.direction, out hitInfo, maxDistance);

        // The nearest box on the ray within maxDistance; a box that the ray starts inside is not hit.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity)
        {
            hitInfo = default;
            direction = direction.normalized;
            foreach (Collider c in Colliders())
            {
                Vector3 min = c.transform.position - c.half, max = c.transform.position + c.half;
                float near = 0, far = maxDistance;
                bool inside = true;
                for (int i = 0; i < 3; i++)
                {
                    inside &= origin[i] > min[i] && origin[i] < max[i];
                    if (direction[i] == 0)
                    {
                        if (origin[i] < min[i] || origin[i] > max[i]) far = -1;
                        continue;
                    }
                    float t1 = (min[i] - origin[i]) / direction[i], t2 = (max[i] - origin[i]) / direction[i];
                    near = MathF.Max(near, MathF.Min(t1, t2));
                    far = MathF.Min(far, MathF.Max(t1, t2));
                }
                if (!inside && near <= far && (hitInfo.collider == null || near < hitInfo.distance))
                {
                    hitInfo = new RaycastHit { point = origin + direction * near, distance = near, collider = c };
                }
            }
            return hitInfo.collider != null;
        }

        internal static void Reset()
        {
            contacts.Clear();
            touching.Clear();
        }

        internal static void Step(float dt)
        {
            List<Collider> colliders = Colliders();
            var newContacts = new HashSet<(Collider, Collider)>();
            foreach (Rigidbody rb in Engine.Live<Rigidbody>())
            {
                rb.velocity += ((rb.useGravity ? new Vector3(0, -9.81f, 0) : Vector3.zero) + rb.force / rb.mass) * dt;
                rb.force = Vector3.zero;
                rb.position += rb.velocity * dt;
                foreach (Collider c in colliders.Where(c => !c.isTrigger && c.attachedRigidbody == rb))
                {
                    foreach (Collider other in colliders.Where(o => !o.isTrigger && o.attachedRigidbody != rb))
                    {
                        if (!c.Overlaps(other, out Vector3 depth, out Vector3 offset)) continue;
                        // Out along the shallowest axis, losing the velocity into the other box.
                        int axis = depth.x < depth.y ? (depth.x < depth.z ? 0 : 2) : (depth.y < depth.z ? 1 : 2);
                        float sign = offset[axis] < 0 ? -1 : 1;
                        Vector3 p = rb.position, v = rb.velocity;
                        p[axis] += depth[axis] * sign;
                        if (v[axis] * sign < 0) v[axis] = 0;
                        rb.position = p;
                        rb.velocity = v;
                        newContacts.Add((c, other));
                    }
                }
            }
            foreach (var (a, b) in newContacts)
            {
                // Only OnCollisionEnter and OnCollisionStay are sent here; a pair that stops
                // touching gets no OnCollisionExit, which Unity sends.
                string message = contacts.Contains((a, b)) ? "OnCollisionStay" : "OnCollisionEnter";
                Engine.Send(Owner(a), message, new Collision { collider = b });
                Engine.Send(Owner(b), message, new Collision { collider = a });
            }
            contacts = newContacts;

            var newTouching = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
                    if (!(a.isTrigger || b.isTrigger) || ra == rb || !a.Overlaps(b, out _, out _)) continue;
                    newTouching.Add((a, b));
                    // Only OnTriggerEnter is sent here; Unity also sends OnTriggerStay and
                    // OnTriggerExit, which this stub never does.
                    if (touching.Contains((a, b))) continue;
                    Engine.Send(a.gameObject, "OnTriggerEnter", b);
                    Engine.Send(b.gameObject, "OnTriggerEnter", a);
                }
            }
            touching = newTouching;
        }

        // Collision messages go to the object of the rigidbody that the collider belongs to.
        static GameObject Owner(Collider c) => c.attachedRigidbody != null ? c.attachedRigidbody.gameObject : c.gameObject;
    }
}
