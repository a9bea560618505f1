// Stand-in for Unity's UnityEngine.GameObject (engine not available here).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfField = true, template;
        /// <summary>
        /// Any string is accepted as a tag here, whereas Unity throws for a tag not defined in its
        /// tag list.
        /// </summary>
        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            Attach(new Transform());
            Engine.Register(this);
        }
        internal void Attach(Component c) { c.gameObject = this; components.Add(c); }

        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return activeSelfField; } }
        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                    if (!t.gameObject.activeSelfField || t.gameObject.template) return false;
                return true;
            }
        }
        internal bool IsTemplate { get { Transform t = transform; while (t.parent != null) t = t.parent; return t.gameObject.template; } }

        public void SetActive(bool value)
        {
            if (value == activeSelfField) return;
            HashSet<Behaviour> was = Engine.ActiveBehaviours(this);
            activeSelfField = value;
            Engine.ActiveChanged(this, was);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(r.type) == null) AddComponent(r.type);
            Component c = (Component)Activator.CreateInstance(type, true);
            if (c is RectTransform && !(transform is RectTransform)) { transform.MoveTo((RectTransform)c); return c; }
            Attach(c);
            // Inside an engine build, Awake and OnEnable wait until the build ends, whereas Unity
            // runs them inside AddComponent.
            Engine.Added(new List<Component> { c });
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type)
        {
            foreach (Component c in components) if (type.IsInstanceOfType(c)) return c;
            return null;
        }
        public T[] GetComponents<T>() { return Cast<T>(GetComponents(typeof(T))); }
        public Component[] GetComponents(Type type) { return components.FindAll(c => type.IsInstanceOfType(c)).ToArray(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return Cast<T>(GetComponentsInChildren(typeof(T), includeInactive)); }
        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
        {
            List<Component> r = new List<Component>();
            Collect(transform, type, includeInactive, r);
            return r.ToArray();
        }
        static void Collect(Transform t, Type type, bool inactive, List<Component> r)
        {
            if (!inactive && !t.gameObject.activeSelfField) return;
            r.AddRange(t.gameObject.GetComponents(type));
            foreach (Transform c in t.children) Collect(c, type, inactive, r);
        }
        static T[] Cast<T>(Component[] a) { return Array.ConvertAll(a, c => (T)(object)c); }

        /// Finds an active object by name, or by path "A/B" (a leading "/" means from a root).
        public static GameObject Find(string path)
        {
            string[] parts = path.TrimStart('/').Split('/');
            foreach (GameObject go in Engine.Objects())
            {
                if (!go.activeInHierarchy) continue;
                Transform t = go.transform;
                int i = parts.Length - 1;
                while (i >= 0 && t != null && t.name == parts[i]) { t = t.parent; i--; }
                if (i < 0 && (!path.StartsWith("/") || t == null)) return go;
            }
            return null;
        }
    }
}
