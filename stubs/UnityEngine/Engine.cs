// Stand-in engine loop (no Unity counterpart): the host and tests drive scenes, frames and input through it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        static readonly List<GameObject> all = new List<GameObject>();
        static readonly List<Component> pending = new List<Component>();
        static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<string, Action<GameObject>> prefabBuilders = new Dictionary<string, Action<GameObject>>();
        static readonly Dictionary<string, GameObject> templates = new Dictionary<string, GameObject>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static int building;
        internal static bool inFrame, atEnd;
        internal static string levelToLoad;
        static GameObject mouseTarget;

        // ---- scenes and prefabs
        public static void RegisterScene(string name, Action build) { scenes[name] = build; }
        public static void RegisterPrefab(string path, Action<GameObject> build) { prefabBuilders[path] = build; templates.Remove(path); }

        public static void LoadScene(string name)
        {
            Action build;
            if (!scenes.TryGetValue(name, out build)) { Debug.LogError("Scene '" + name + "' couldn't be loaded: not registered"); return; }
            // Old roots are destroyed and the new scene is built at once, whereas Unity finishes a
            // scene load only in the following frame.
            foreach (GameObject go in Objects()) if (go.transform.parentField == null && !keep.Contains(go)) DestroyNow(go);
            Application.loadedLevelName = name;
            Time.levelLoadTime = Time.time;
            Build(build);
        }
        static readonly HashSet<GameObject> keep = new HashSet<GameObject>();
        internal static void Keep(Object o)
        {
            GameObject go = o is Component ? ((Component)o).gameObject : o as GameObject;
            if (go != null) keep.Add(go.transform.Root().gameObject);
        }

        static void Build(Action build)
        {
            building++;
            try { build(); }
            finally { building--; }
            if (building > 0) return;
            List<Component> list = new List<Component>(pending);
            pending.Clear();
            Activate(list);
        }

        internal static GameObject Prefab(string path)
        {
            GameObject t;
            if (templates.TryGetValue(path, out t) && t) return t;
            Action<GameObject> b;
            if (!prefabBuilders.TryGetValue(path, out b)) return null;
            t = new GameObject(path.Substring(path.LastIndexOf('/') + 1));
            t.template = true;
            templates[path] = t;
            building++;
            try { b(t); }
            finally { building--; pending.RemoveAll(c => c.gameObject.IsTemplate); }
            return t;
        }

        public static T AddScript<T>(GameObject go) where T : Component
        {
            T c = null;
            Build(() => { c = go.AddComponent<T>(); Fill(c); });
            return c;
        }

        static readonly List<Type> filling = new List<Type>();
        /// <summary>
        /// Unity leaves unassigned references null. Here, each serialized Object field that is
        /// still null gets a new child object, component or instance named after the field.
        /// </summary>
        public static void Fill(Component c)
        {
            filling.Add(c.GetType());
            try { FillFields(c); } finally { filling.RemoveAt(filling.Count - 1); }
        }
        // A script type already being filled further up is left null, so self-referencing types end.
        static void FillFields(Component c)
        {
            for (Type t = c.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!Serialized(f) || !typeof(Object).IsAssignableFrom(f.FieldType) || f.GetValue(c) as Object != null) continue;
                    Type ft = f.FieldType;
                    if (filling.Contains(ft)) continue;
                    Object v;
                    if (ft == typeof(GameObject) || typeof(Component).IsAssignableFrom(ft))
                    {
                        GameObject child = new GameObject(f.Name);
                        child.transform.SetParent(c.transform, false);
                        if (ft == typeof(GameObject)) v = child;
                        else if (ft == typeof(RectTransform)) v = child.AddComponent<RectTransform>();
                        else if (ft == typeof(Transform)) v = child.transform;
                        else { Component k = child.AddComponent(ft); Fill(k); v = k; }
                    }
                    else
                    {
                        if (ft.IsAbstract) continue;
                        v = (Object)Activator.CreateInstance(ft, true);
                        v.name = f.Name;
                    }
                    f.SetValue(c, v);
                }
        }
        internal static bool Serialized(FieldInfo f)
        {
            return !f.IsStatic && !f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && !f.IsDefined(typeof(NonSerializedAttribute), true);
        }

        public static IEnumerable<GameObject> Objects()
        {
            List<GameObject> r = new List<GameObject>();
            foreach (GameObject go in all) if (!go.destroyed && !go.IsTemplate) r.Add(go);
            return r;
        }
        internal static void Register(GameObject go) { all.Add(go); }

        // ---- lifecycle
        internal static void Added(List<Component> list)
        {
            if (building > 0) pending.AddRange(list); else Activate(list);
        }

        static void Activate(List<Component> list)
        {
            foreach (Component c in list)
            {
                MonoBehaviour b = c as MonoBehaviour;
                if (b != null && !b.destroyed && !b.awoken && b.gameObject.activeInHierarchy) { b.awoken = true; Call(b, "Awake"); }
            }
            foreach (Component c in list)
            {
                MonoBehaviour b = c as MonoBehaviour;
                if (b != null && !b.destroyed && b.awoken && !b.onEnabled && b.isActiveAndEnabled) { b.onEnabled = true; Call(b, "OnEnable"); }
            }
        }

        static void Deactivate(MonoBehaviour b)
        {
            if (b.onEnabled) { b.onEnabled = false; Call(b, "OnDisable"); }
        }

        static List<MonoBehaviour> Subtree(GameObject go)
        {
            List<MonoBehaviour> r = new List<MonoBehaviour>();
            foreach (MonoBehaviour b in go.GetComponentsInChildren<MonoBehaviour>(true)) r.Add(b);
            return r;
        }
        internal static HashSet<Behaviour> ActiveBehaviours(GameObject go)
        {
            HashSet<Behaviour> r = new HashSet<Behaviour>();
            foreach (MonoBehaviour b in Subtree(go)) if (b.gameObject.activeInHierarchy) r.Add(b);
            return r;
        }
        internal static void ActiveChanged(GameObject go, HashSet<Behaviour> was)
        {
            if (building > 0 || go.IsTemplate) return;
            List<Component> on = new List<Component>();
            foreach (MonoBehaviour b in Subtree(go))
            {
                bool now = b.gameObject.activeInHierarchy;
                if (now && !was.Contains(b)) on.Add(b);
                else if (!now && was.Contains(b)) { Deactivate(b); Kill(b); }
            }
            Activate(on);
        }
        internal static void EnabledChanged(Behaviour b)
        {
            MonoBehaviour m = b as MonoBehaviour;
            if (m == null || building > 0 || !m.awoken || !m.gameObject.activeInHierarchy) return;
            if (m.enabled) Activate(new List<Component> { m }); else Deactivate(m);
        }

        /// Calls a message method (private ones too) if the object's class has it; exceptions are logged.
        internal static bool Call(Component c, string name, params object[] args)
        {
            Type type = c.GetType();
            string key = type.FullName + "." + name + args.Length;
            MethodInfo m;
            if (!methods.TryGetValue(key, out m))
            {
                Type[] sig = Array.ConvertAll(args, a => a.GetType());
                for (Type t = type; t != null && m == null; t = t.BaseType)
                    m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, sig, null);
                methods[key] = m;
            }
            if (m == null) return false;
            try
            {
                object r = m.Invoke(c, args);
                // Any message that returns IEnumerator is run as a coroutine here. Unity allows
                // this only for some messages, such as Start, and not for Update.
                if (r is IEnumerator && c is MonoBehaviour) ((MonoBehaviour)c).StartCoroutine((IEnumerator)r);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            return true;
        }

        // ---- coroutines
        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine co = new Coroutine();
            co.owner = owner;
            co.stack.Push(routine);
            routines.Add(co);
            co.Step();
            return co;
        }
        static void Kill(MonoBehaviour b)
        {
            foreach (Coroutine co in routines) if (co.owner == (object)b) { co.done = true; co.stack.Clear(); }
        }
        static void RunRoutines(bool endOfFrame)
        {
            foreach (Coroutine co in routines.ToArray())
                if (!co.done && co.Ready(endOfFrame)) co.Step();
            routines.RemoveAll(co => co.done);
        }

        // ---- destruction
        internal static void Destroy(Object o, float t)
        {
            if (o) doomed.Add(new KeyValuePair<Object, float>(o, Time.time + t));
        }
        static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            GameObject go = o as GameObject;
            if (go != null)
            {
                List<MonoBehaviour> bs = Subtree(go);
                foreach (MonoBehaviour b in bs) { Deactivate(b); Kill(b); }
                foreach (MonoBehaviour b in bs) if (b.awoken) Call(b, "OnDestroy");
                if (go.transform.parentField != null) go.transform.parentField.children.Remove(go.transform);
                MarkDead(go);
                keep.Remove(go);
                return;
            }
            Component c = o as Component;
            if (c is Transform) { Debug.LogError("Can't destroy Transform component of '" + c.name + "'"); return; }
            if (c != null)
            {
                MonoBehaviour b = c as MonoBehaviour;
                if (b != null) { Deactivate(b); Kill(b); if (b.awoken) Call(b, "OnDestroy"); }
                c.gameObject.components.Remove(c);
            }
            o.destroyed = true;
        }
        static void MarkDead(GameObject go)
        {
            go.destroyed = true;
            foreach (Component c in go.components) c.destroyed = true;
            foreach (Transform t in go.transform.children) MarkDead(t.gameObject);
            all.Remove(go);
        }

        // ---- Instantiate
        internal static Object Clone(Object original)
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original is Component ? ((Component)original).gameObject : original as GameObject;
            if (src == null)
            {
                Object a = (Object)Activator.CreateInstance(original.GetType(), true);
                CopyFields(original, a, null);
                a.name = original.name + "(Clone)";
                return a;
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            List<Component> made = new List<Component>();
            GameObject copy = CopyTree(src, map, made);
            copy.name = src.name + "(Clone)";
            Transform st = src.transform, ct = copy.transform;
            ct.localPosition = st.position; ct.localRotation = st.rotation; ct.localScale = st.localScale;
            foreach (KeyValuePair<Object, Object> p in map) if (p.Key is Component) CopyFields(p.Key, p.Value, map);
            Added(made);
            return original is Component ? map[original] : copy;
        }
        static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map, List<Component> made)
        {
            GameObject go = new GameObject(src.name);
            go.tag = src.tag; go.layer = src.layer; go.activeSelfField = src.activeSelfField;
            if (src.transform is RectTransform) go.AddComponent<RectTransform>();
            map[src] = go;
            map[src.transform] = go.transform;
            Transform t = go.transform;
            t.localPosition = src.transform.localPosition; t.localRotation = src.transform.localRotation; t.localScale = src.transform.localScale;
            foreach (Component c in src.components)
            {
                if (c is Transform) continue;
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                go.Attach(n);
                map[c] = n;
                made.Add(n);
            }
            foreach (Transform ch in src.transform.children)
            {
                GameObject k = CopyTree(ch.gameObject, map, made);
                k.transform.parentField = t;
                t.children.Add(k.transform);
            }
            return go;
        }
        // Game scripts: public and [SerializeField] fields; engine classes: all their own fields.
        static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
        {
            bool engine = from.GetType().Assembly == typeof(Object).Assembly;
            for (Type t = from.GetType(); t != typeof(Component) && t != typeof(Object); t = t.BaseType)
            {
                if (t == typeof(Behaviour)) { ((Behaviour)to).enabledField = ((Behaviour)from).enabledField; break; }
                if (t == typeof(MonoBehaviour) || t == typeof(Transform)) continue;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly && (engine || Serialized(f))) f.SetValue(to, Remap(f.GetValue(from), map));
            }
        }
        static object Remap(object v, Dictionary<Object, Object> map)
        {
            Object o = v as Object;
            Object m;
            if (o != null && map != null && map.TryGetValue(o, out m)) return m;
            Array a = v as Array;
            if (a != null)
            {
                a = (Array)a.Clone();
                if (a.Rank == 1) for (int i = 0; i < a.Length; i++) a.SetValue(Remap(a.GetValue(i), map), i);
                return a;
            }
            IList l = v as IList;
            if (l != null && v.GetType().IsGenericType)
            {
                IList n = (IList)Activator.CreateInstance(v.GetType());
                foreach (object e in l) n.Add(Remap(e, map));
                return n;
            }
            return v;
        }

        // ---- frames
        public static void Frame()
        {
            inFrame = true; atEnd = false;
            Time.frameCount++;
            // Time moves on by Time.deltaTime each frame, not by measured time as in Unity.
            Time.time += Time.deltaTime;
            Input.BeginFrame();
            List<MonoBehaviour> live = Live();
            foreach (MonoBehaviour b in live)
                if (!b.destroyed && b.awoken && !b.started && b.isActiveAndEnabled) { b.started = true; Call(b, "Start"); }
            Mouse();
            foreach (MonoBehaviour b in Live()) if (b.started && !b.destroyed && b.isActiveAndEnabled) Call(b, "Update");
            RunRoutines(false);
            foreach (MonoBehaviour b in Live()) if (b.started && !b.destroyed && b.isActiveAndEnabled) Call(b, "LateUpdate");
            atEnd = true;
            RunRoutines(true);
            foreach (KeyValuePair<Object, float> p in doomed.ToArray())
                if (Time.time >= p.Value - 1e-4f) { doomed.Remove(p); DestroyNow(p.Key); }
            // A level requested during the frame is loaded only here, after destruction and
            // coroutines have run.
            if (levelToLoad != null) { string l = levelToLoad; levelToLoad = null; LoadScene(l); }
            Input.EndFrame();
            inFrame = false;
        }
        public static void RunFrames(int n) { for (int i = 0; i < n; i++) Frame(); }

        static List<MonoBehaviour> Live()
        {
            List<MonoBehaviour> r = new List<MonoBehaviour>();
            foreach (GameObject go in Objects())
                if (go.activeInHierarchy) foreach (Component c in go.components) if (c is MonoBehaviour) r.Add((MonoBehaviour)c);
            return r;
        }

        static void Mouse()
        {
            if (Input.down)
            {
                mouseTarget = null;
                float best = float.MaxValue;
                // Picks the hit collider with the lowest transform z, not the nearest ray hit from
                // a camera as Unity does.
                foreach (Collider c in Physics.Hits(Input.mousePosition))
                    if (c.transform.position.z < best) { best = c.transform.position.z; mouseTarget = c.gameObject; }
                Send(mouseTarget, "OnMouseDown");
            }
            else if (Input.held) Send(mouseTarget, "OnMouseDrag");
            if (Input.up) { Send(mouseTarget, "OnMouseUp"); mouseTarget = null; }
        }
        static void Send(GameObject go, string message)
        {
            if (go == null || !go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray()) if (c is MonoBehaviour) Call(c, message);
        }

        // ---- input
        public static void PointerDown(Vector3 screenPos) { Input.pendingDown = screenPos; }
        public static void PointerUp() { Input.pendingUp = true; }
        public static void Tap(Vector3 screenPos) { PointerDown(screenPos); Frame(); PointerUp(); Frame(); }
        public static void Key(KeyCode key) { Input.pendingKey = key; Frame(); }

        public static void Pause(bool paused)
        {
            foreach (MonoBehaviour b in Live()) if (b.awoken) Call(b, "OnApplicationPause", paused);
        }
        public static void Quit() { PlayerPrefs.Save(); }

        public static void Reset()
        {
            foreach (GameObject go in all.ToArray()) if (!go.destroyed && go.transform.parentField == null) DestroyNow(go);
            all.Clear(); pending.Clear(); routines.Clear(); doomed.Clear(); keep.Clear(); templates.Clear();
            levelToLoad = null; mouseTarget = null; Application.loadedLevelName = null;
            Input.Clear();
            Time.time = 0; Time.frameCount = 0; Time.levelLoadTime = 0;
            Random.InitState(0);
        }
    }
}
