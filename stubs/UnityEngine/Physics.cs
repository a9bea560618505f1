// Stand-in for Unity's UnityEngine.Physics and RaycastHit (engine not available here).
using System.Collections.Generic;

namespace UnityEngine
{
    /// Rays go along +z: a ray hits every active collider whose bounds contain its x,y.
    public static class Physics
    {
        public static RaycastHit[] RaycastAll(Ray ray)
        {
            List<Collider> cs = Hits(ray.origin);
            cs.Sort((a, b) => a.transform.position.z.CompareTo(b.transform.position.z));
            return cs.ConvertAll(c => new RaycastHit { collider = c }).ToArray();
        }
        internal static List<Collider> Hits(Vector3 p)
        {
            List<Collider> r = new List<Collider>();
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
            {
                Bounds b = c.bounds;
                if (c.enabled && System.Math.Abs(p.x - b.center.x) <= b.size.x / 2 && System.Math.Abs(p.y - b.center.y) <= b.size.y / 2) r.Add(c);
            }
            return r;
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
    }
}
