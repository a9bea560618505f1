// Stand-in for Unity's UnityEngine.Resources (engine not available here).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    /// Text from Resources/<path>.txt beside the build, prefabs from the host's builders, other assets as blank placeholders.
    public static class Resources
    {
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
        public static Object Load(string path, Type type)
        {
            if (type.IsAssignableFrom(typeof(TextAsset)))
            {
                string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
                if (File.Exists(file)) { TextAsset t = new TextAsset(); t.name = Path.GetFileName(path); t.text = File.ReadAllText(file); return t; }
            }
            if (type.IsAssignableFrom(typeof(GameObject)))
            {
                GameObject go = Engine.Prefab(path);
                if (go != null) return go;
            }
            if (type == typeof(Object) || type == typeof(TextAsset) || type == typeof(GameObject) || type.IsAbstract)
            {
                Debug.LogWarning("Resources.Load: nothing at '" + path + "' (" + type.Name + ")");
                return null;
            }
            Object a;
            string key = type.FullName + ":" + path;
            // Where Unity returns null when nothing is at the path, this stub gives any other
            // concrete type a blank instance. The instance is cached per type and path, and remade
            // once it has been destroyed.
            if (!assets.TryGetValue(key, out a) || !a)
            {
                a = (Object)Activator.CreateInstance(type, true);
                a.name = Path.GetFileName(path);
                assets[key] = a;
            }
            return a;
        }
    }
}
