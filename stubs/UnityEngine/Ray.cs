// Stand-in for Unity's UnityEngine.Ray and Plane (engine not available here).
namespace UnityEngine
{
    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
        public Vector3 GetPoint(float distance) { return origin + direction * distance; }
    }

    /// <summary>
    /// The normal and distance are private fields here, while Unity's Plane exposes them as public
    /// properties.
    /// </summary>
    public struct Plane
    {
        Vector3 normal;
        float distance;
        public Plane(Vector3 inNormal, Vector3 inPoint)
        {
            normal = inNormal.normalized;
            distance = -(normal.x * inPoint.x + normal.y * inPoint.y + normal.z * inPoint.z);
        }
        public bool Raycast(Ray ray, out float enter)
        {
            float d = normal.x * ray.direction.x + normal.y * ray.direction.y + normal.z * ray.direction.z;
            float o = normal.x * ray.origin.x + normal.y * ray.origin.y + normal.z * ray.origin.z + distance;
            if (System.Math.Abs(d) < 1e-6f) { enter = 0; return false; }
            enter = -o / d;
            return enter > 0;
        }
    }
}
