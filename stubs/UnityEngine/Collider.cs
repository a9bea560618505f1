// Stand-in for Unity's UnityEngine.Collider and BoxCollider (engine not available here).
namespace UnityEngine
{
    /// Bounds are the object's world position (centre) and lossy scale (size).
    public class Collider : Component
    {
        public bool enabled = true;
        public virtual Bounds bounds { get { return new Bounds(transform.position, Abs(transform.lossyScale)); } }
        internal static Vector3 Abs(Vector3 v) { return new Vector3(System.Math.Abs(v.x), System.Math.Abs(v.y), System.Math.Abs(v.z)); }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        public override Bounds bounds { get { return new Bounds(transform.position, Abs(Vector3.Scale(transform.lossyScale, size))); } }
    }
}
