// Stand-in for Unity's UnityEngine.Material (engine not available here).
using System.Collections.Generic;

namespace UnityEngine
{
    /// Holds what is set; nothing is drawn.
    public class Material : Object
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public Texture mainTexture;
        public Color color = Color.white;
        public Vector2 mainTextureScale = new Vector2(1f, 1f);

        public Material() { }
        /// <summary>
        /// Copies only texture, color, scale and floats; Unity copies all shader properties.
        /// </summary>
        public Material(Material source)
        {
            name = source.name;
            mainTexture = source.mainTexture;
            color = source.color;
            mainTextureScale = source.mainTextureScale;
            foreach (var kv in source.floats) floats[kv.Key] = kv.Value;
        }

        public void SetFloat(string name, float value) { floats[name] = value; }
    }
}
