// Stand-in for the Unity engine's physics queries (Physics, Collider, SphereCollider, RaycastHit,
// Collision, Rigidbody). Rays and spheres are tested against the sphere colliders of active objects.
// There is no simulation: the host delivers trigger and collision messages and moves what would fly.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;

        internal static IEnumerable<SphereCollider> Active()
        {
            return GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<SphereCollider>()).Where(c => c.enabled && c.Alive).ToList();
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;

        internal Vector3 WorldCenter { get { return transform.position + transform.rotation * center; } }
    }

    public class Collision { }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point, normal;
        public float distance;
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);

        /// <summary>The nearest sphere the ray enters within distance; a sphere holding the origin is not hit.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance)
        {
            hit = new RaycastHit { distance = float.MaxValue };
            Vector3 d = direction.normalized;
            foreach (SphereCollider c in Collider.Active())
            {
                Vector3 oc = origin - c.WorldCenter;
                float b = Vector3.Dot(oc, d), q = Vector3.Dot(oc, oc) - c.radius * c.radius;
                if (q <= 0 || b > 0 || b * b - q < 0) continue;
                float t = -b - Mathf.Sqrt(b * b - q);
                if (t > distance || t >= hit.distance) continue;
                Vector3 p = origin + d * t;
                hit = new RaycastHit { collider = c, point = p, normal = (p - c.WorldCenter).normalized, distance = t };
            }
            return hit.collider != null;
        }

        public static bool Raycast(Ray ray, out RaycastHit hit, float distance) { return Raycast(ray.origin, ray.direction, out hit, distance); }

        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            return Collider.Active().Where(c => (c.WorldCenter - position).magnitude <= radius + c.radius).ToArray<Collider>();
        }
    }

    /// <summary>Forces change the velocity plainly, as on a body of mass 1.</summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity;

        public void AddForce(Vector3 force) { velocity += force; }
        public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z)); }
        public void AddTorque(float x, float y, float z) { angularVelocity += new Vector3(x, y, z); }

        public void AddExplosionForce(float force, Vector3 position, float radius, float upwardsModifier)
        {
            Vector3 from = position - Vector3.up * upwardsModifier;
            float falloff = 1 - Mathf.Clamp01((transform.position - position).magnitude / radius);
            velocity += (transform.position - from).normalized * force * falloff;
        }
    }
}
