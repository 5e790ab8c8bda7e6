// A stand-in for the Unity engine: the player loop (Awake, Start, FixedUpdate and the 2D physics
// step, Update, Invoke, coroutines, end-of-frame destroys and scene loads), Instantiate, messages,
// and the few calls a host needs to drive it: run a frame, press keys, register scene builders.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        static readonly Dictionary<string, Action> sceneBuilders = new Dictionary<string, Action>();
        static readonly List<(Object target, float due)> destroys = new List<(Object, float)>();
        static readonly List<(MonoBehaviour owner, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Component> pendingAwake = new List<Component>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static string sceneToLoad;
        static bool loading;
        static float fixedTime;

        public static bool quitRequested { get; private set; }
        public static string activeScene { get; private set; }
        public static IEnumerable<GameObject> Roots { get { return roots.ToList(); } }

        public static void RegisterScene(string name, Action build) { sceneBuilders[name] = build; }

        /// <summary>Ends every object and all timers and clears the keyboard: a fresh engine.</summary>
        public static void Reset()
        {
            foreach (GameObject g in roots.ToList()) DestroyNow(g);
            roots.Clear(); destroys.Clear(); invokes.Clear(); coroutines.Clear(); pendingAwake.Clear();
            sceneToLoad = null; quitRequested = false; fixedTime = 0f;
            Time.Reset();
            Input.Reset();
            QualitySettings.Reset();
            Physics2D.contacts.Clear();
            EventSystems.EventSystem.current = null;
        }

        /// <summary>Takes an object tree out of the scene, as a prefab: Find and the frame loop never
        /// see it, and its components wake only in copies.</summary>
        public static GameObject Prefab(GameObject go)
        {
            roots.Remove(go);
            foreach (Transform t in go.transform.Tree()) t.gameObject.inScene = false;
            return go;
        }

        public static void KeyDown(KeyCode key) { Input.held.Add(key); }
        public static void KeyUp(KeyCode key) { Input.held.Remove(key); }

        /// <summary>One frame of the given unscaled length.</summary>
        public static void Frame(float unscaledDeltaTime)
        {
            Time.Advance(unscaledDeltaTime);
            StartPending();
            float step = Time.fixedDeltaTime;
            while (fixedTime + step <= Time.time)
            {
                fixedTime += step;
                float dt = Time.deltaTime;
                Time.deltaTime = step;
                foreach (Behaviour b in ActiveBehaviours().ToList()) Call(b, "FixedUpdate");
                Physics2D.Step(step);
                Time.deltaTime = dt;
            }
            // Only Start and Update run here. The engine also calls LateUpdate after every Update,
            // but this stub never does.
            foreach (Behaviour b in ActiveBehaviours().ToList())
            {
                if (!b.started) { b.started = true; Call(b, "Start"); }
                if (b.isActiveAndEnabled && !b.destroyed) Call(b, "Update");
            }
            foreach (var inv in invokes.Where(i => i.due <= Time.time).ToList())
            {
                invokes.Remove(inv);
                if (!inv.owner.destroyed) Call(inv.owner, inv.method);
            }
            StepCoroutines();
            Input.EndFrame();
            foreach (var d in destroys.Where(d => d.due <= Time.time).ToList())
            {
                destroys.Remove(d);
                DestroyNow(d.target);
            }
            if (sceneToLoad != null) LoadNow();
        }

        public static void Quit()
        {
            foreach (Behaviour b in ActiveBehaviours().ToList()) Call(b, "OnApplicationQuit");
        }

        internal static void RequestQuit() { quitRequested = true; }
        internal static void RequestScene(string name) { sceneToLoad = name; }

        static void LoadNow()
        {
            string name = sceneToLoad;
            sceneToLoad = null;
            foreach (GameObject g in roots.Where(r => !r.keepOnLoad).ToList()) DestroyNow(g);
            activeScene = name;
            loading = true;
            try { sceneBuilders[name](); }
            finally { loading = false; }
            foreach (Component c in pendingAwake.ToList()) Awake(c);
            pendingAwake.Clear();
        }

        internal static IEnumerable<GameObject> SceneObjects()
        {
            return roots.ToList().SelectMany(r => r.transform.Tree()).Select(t => t.gameObject);
        }

        static IEnumerable<Behaviour> ActiveBehaviours()
        {
            return SceneObjects().Where(g => g.activeInHierarchy)
                .SelectMany(g => g.components.OfType<Behaviour>().ToList())
                .Where(b => b.enabled && !b.destroyed);
        }

        static void StartPending()
        {
            foreach (Behaviour b in ActiveBehaviours().Where(b => !b.started).ToList())
            {
                if (!b.started && b.isActiveAndEnabled) { b.started = true; Call(b, "Start"); }
            }
        }

        internal static void Awake(Component c)
        {
            if (c.awoken || !c.gameObject.inScene) return;
            if (loading) { pendingAwake.Add(c); return; }
            c.awoken = true;
            Call(c, "Awake");
        }

        internal static void AwakeTree(GameObject go)
        {
            if (!go.inScene || !go.activeInHierarchy) return;
            foreach (Transform t in go.transform.Tree())
                if (t.gameObject.activeInHierarchy)
                    foreach (Component c in t.gameObject.components.ToList()) Awake(c);
        }

        static MethodInfo Method(Type type, string name, int args)
        {
            var key = (type, name, args);
            if (!methods.TryGetValue(key, out MethodInfo m))
            {
                for (Type t = type; t != null && m == null; t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(mi => mi.Name == name && mi.GetParameters().Length == args);
                methods[key] = m;
            }
            return m;
        }

        /// <summary>Calls a method by name, as the engine does for its messages; an exception is
        /// logged and the frame goes on.</summary>
        internal static bool Call(object target, string name, params object[] args)
        {
            MethodInfo m = Method(target.GetType(), name, args.Length);
            if (m == null && args.Length == 1) m = Method(target.GetType(), name, 0);
            if (m == null) return false;
            try { m.Invoke(target, m.GetParameters().Length == 0 ? null : args); }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
            return true;
        }

        internal static void Broadcast(GameObject go, string name, object arg)
        {
            IEnumerable<GameObject> targets = go.transform.Tree().Select(t => t.gameObject).Where(g => g.activeInHierarchy);
            bool received = false;
            foreach (MonoBehaviour b in targets.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList())
                received |= arg == null ? Call(b, name) : Call(b, name, arg);
            if (!received) Debug.LogError("BroadcastMessage " + name + " has no receiver!");
        }

        internal static void QueueInvoke(MonoBehaviour owner, string method, float time)
        {
            invokes.Add((owner, method, Time.time + time));
        }

        internal static void QueueDestroy(Object obj, float t)
        {
            if (!Object.IsNull(obj)) destroys.Add((obj, Time.time + t));
        }

        internal static void DestroyNow(Object obj)
        {
            if (Object.IsNull(obj)) return;
            if (obj is Component c)
            {
                if (c.awoken) Call(c, "OnDestroy");
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                return;
            }
            if (obj is GameObject go)
            {
                foreach (Component comp in go.components.ToList())
                    if (comp.awoken) Call(comp, "OnDestroy");
                go.destroyed = true;
                foreach (Component comp in go.components) comp.destroyed = true;
                foreach (Transform child in go.transform.children.ToList()) DestroyNow(child.gameObject);
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                else roots.Remove(go);
                return;
            }
            obj.destroyed = true;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = owner, routine = routine };
            if (Advance(c)) coroutines.Add(c);
            return c;
        }

        static bool Advance(Coroutine c)
        {
            if (!c.routine.MoveNext()) return false;
            c.waitingOn = c.routine.Current;
            return true;
        }

        static void StepCoroutines()
        {
            foreach (Coroutine c in coroutines.ToList())
            {
                if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { coroutines.Remove(c); continue; }
                // Only a CustomYieldInstruction holds a coroutine back. Anything else it yields,
                // such as WaitForSeconds, a nested IEnumerator or another Coroutine, lets it
                // resume next frame, whereas the engine waits for the time to pass or the inner
                // routine to finish.
                if (c.waitingOn is CustomYieldInstruction y && y.keepWaiting) continue;
                bool more;
                try { more = Advance(c); }
                catch (Exception e) { Debug.LogError(e); more = false; }
                if (!more) coroutines.Remove(c);
            }
        }

        internal static GameObject Clone(GameObject source, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(source, map);
            copy.name = source.name + "(Clone)";
            roots.Add(copy);
            foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)).ToList())
                CopyFields((Component)pair.Key, (Component)pair.Value, map);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            AwakeTree(copy);
            return copy;
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(source.name, false) { tag = source.tag, layer = source.layer };
            go.SetActive(source.activeSelf);
            map[source] = go;
            if (source.transform is RectTransform srt)
            {
                RectTransform rt = go.AddComponent<RectTransform>();
                rt.sizeDelta = srt.sizeDelta; rt.pivot = srt.pivot; rt.anchorMin = srt.anchorMin; rt.anchorMax = srt.anchorMax;
            }
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localRotation = source.transform.localRotation;
            go.transform.localScale = source.transform.localScale;
            map[source.transform] = go.transform;
            foreach (Component c in source.components.Where(c => !(c is Transform)))
            {
                Component cc = (Component)System.Activator.CreateInstance(c.GetType());
                cc.gameObject = go;
                go.components.Add(cc);
                map[c] = cc;
            }
            foreach (Transform child in source.transform.children)
            {
                GameObject cg = CopyTree(child.gameObject, map);
                cg.transform.parentTransform = go.transform;
                go.transform.children.Add(cg.transform);
            }
            go.inScene = true;
            return go;
        }

        /// <summary>Scripts copy their public fields, as the engine serializes them; the stand-in's
        /// own components copy all of their state.</summary>
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            bool engineType = from.GetType().Assembly == typeof(Engine).Assembly;
            if (from is Behaviour b) ((Behaviour)to).enabled = b.enabled;
            for (Type t = from.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly
                    | (engineType ? BindingFlags.NonPublic : 0);
                // Script fields are copied by reference, so the clone shares arrays and lists of
                // plain values and serializable class instances with the original, and a list of
                // objects still points at the original's parts. The engine's serialization gives
                // the clone its own copies and remaps those references. Private fields marked
                // SerializeField are not copied here at all.
                foreach (FieldInfo f in t.GetFields(flags))
                    f.SetValue(to, MapValue(f.GetValue(from), map));
            }
        }

        static object MapValue(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o && map.TryGetValue(o, out Object mapped)) return mapped;
            if (value is Array a && a.GetType().GetElementType().IsSubclassOf(typeof(Object)))
            {
                Array copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) copy.SetValue(MapValue(a.GetValue(i), map), i);
                return copy;
            }
            return value;
        }
    }
}
