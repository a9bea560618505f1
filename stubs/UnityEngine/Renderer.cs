// Stand-in for Unity's UnityEngine.Renderer (engine not available here).
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    /// Holds its material; bounds are the object's world position and lossy scale.
    public class Renderer : Component
    {
        static readonly ConditionalWeakTable<Renderer, Material> own = new ConditionalWeakTable<Renderer, Material>();

        public Material sharedMaterial;

        public bool enabled { get; set; } = true;

        /// Like Unity: the first read gives this renderer its own copy of the shared material.
        public Material material
        {
            get
            {
                Material m;
                if (own.TryGetValue(this, out m)) return m;
                m = sharedMaterial == null ? new Material() : new Material(sharedMaterial);
                sharedMaterial = m;
                own.Add(this, m);
                return m;
            }
        }

        public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
    }
}
