// Stand-in for Unity's physics (UnityEngine): colliders tested by their shape against rays, and the
// data of collision messages. There is no solver: the host sends collisions and triggers.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        public bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
        {
            hit = default;
            var origin = transform.InverseTransformPoint(ray.origin);
            var dir = transform.InverseTransformPoint(ray.origin + ray.direction) - origin;
            if (!HitLocal(origin, dir, out float t, out var local) || t > maxDistance) return false;
            // The hit point is taken on the world ray at t, and lightmapCoord comes from the box's
            // local x and z, unlike Unity, which reads the mesh's lightmap UVs.
            hit = new RaycastHit { collider = this, distance = t, point = ray.GetPoint(t), lightmapCoord = Coord(local) };
            return true;
        }

        // The ray o + t·d in local space; t is the world distance since d maps a world unit.
        internal virtual bool HitLocal(Vector3 o, Vector3 d, out float t, out Vector3 point)
        {
            t = 0;
            point = o;
            return false;
        }
        internal virtual Vector2 Coord(Vector3 local) => Vector2.zero;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        internal override bool HitLocal(Vector3 o, Vector3 d, out float t, out Vector3 point)
        {
            float near = float.MinValue, far = float.MaxValue;
            float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, cs = { center.x, center.y, center.z }, ss = { size.x, size.y, size.z };
            for (int i = 0; i < 3; i++)
            {
                float min = cs[i] - ss[i] / 2, max = cs[i] + ss[i] / 2;
                if (Math.Abs(ds[i]) < 1e-9f)
                {
                    if (os[i] < min || os[i] > max) near = float.MaxValue;
                    continue;
                }
                float t1 = (min - os[i]) / ds[i], t2 = (max - os[i]) / ds[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            t = near;
            point = o + d * near;
            return near <= far && near >= 0;
        }

        // Where the ray meets the box, across its x and z extent (a floor's lightmap coordinates).
        internal override Vector2 Coord(Vector3 p) => new Vector2((p.x - center.x) / size.x + 0.5f, (p.z - center.z) / size.z + 0.5f);
    }

    /// <summary>Tested as its box.</summary>
    public class MeshCollider : BoxCollider { }

    public class WheelCollider : Collider { }

    /// <summary>
    /// Rigidbody has no members in this stub, unlike Unity's, which carries mass, velocity and
    /// forces, so nothing here moves by simulation.
    /// </summary>
    public class Rigidbody : Component { }

    public struct ContactPoint
    {
        public Collider thisCollider;
        public Vector3 normal;
    }

    public class Collision
    {
        public Collider collider;
        public Vector3 relativeVelocity;
        public ContactPoint[] contacts;
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, float maxDistance, int layerMask) => Raycast(ray.origin, ray.direction, out _, maxDistance, layerMask);

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            bool found = false;
            var ray = new Ray(origin, direction);
            foreach (var c in Host.Live().Where(g => (layerMask & (1 << g.layer)) != 0).SelectMany(g => g.components.OfType<Collider>()))
                if (c.enabled && c.Raycast(ray, out var hit, maxDistance) && (!found || hit.distance < hitInfo.distance))
                {
                    hitInfo = hit;
                    found = true;
                }
            return found;
        }
    }
}
