// A stand-in for the Unity engine: objects, components and their messages, with the engine's null
// rule (a destroyed object equals null and is false as a bool).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        string objectName = "";
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        internal static bool IsNull(Object o) { return (object)o == null || o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public override bool Equals(object o) { return o is Object other ? this == other : (o == null && IsNull(this)); }
        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
        /// <summary>
        /// Uses the bare type name, whereas the engine's string includes the namespace, as in
        /// "Player (UnityEngine.GameObject)".
        /// </summary>
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        public static void Destroy(Object obj, float t = 0f) { Engine.QueueDestroy(obj, t); }
        public static void DestroyImmediate(Object obj) { Engine.DestroyNow(obj); }
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            // Marks the root of whatever tree the target is in. The engine accepts only a root
            // object or a component on one, and for anything else it only logs a warning.
            go.transform.root.gameObject.keepOnLoad = true;
        }

        /// <summary>Copies the object tree into the scene as "name(Clone)"; references between parts
        /// of the original point at the matching parts of the copy.</summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            GameObject copy = Engine.Clone(source, position, rotation);
            if (original is GameObject) return copy as T;
            int index = source.components.IndexOf(original as Component);
            return copy.components[index] as T;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool keepOnLoad;
        internal bool inScene;
        bool active = true;
        public Transform transform { get; private set; }
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, true) { }
        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            this.inScene = inScene;
            if (inScene) Engine.roots.Add(this);
        }

        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy
        {
            get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            // Unlike the engine, changing activation sends no OnEnable or OnDisable message;
            // activating only wakes parts that are not yet awake.
            active = value;
            if (value) Engine.AwakeTree(this);
        }

        void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            if (type == typeof(RectTransform))
            {
                RectTransform rt = new RectTransform();
                transform.MoveTo(rt);
                components[components.IndexOf(transform)] = rt;
                rt.gameObject = this;
                transform = rt;
                return rt;
            }
            Component c = (Component)System.Activator.CreateInstance(type);
            Attach(c);
            if (inScene && activeInHierarchy) Engine.Awake(c);
            return c;
        }

        public T GetComponent<T>() { return components.Where(c => !c.destroyed).OfType<T>().FirstOrDefault(); }
        public T GetComponentInChildren<T>() { return transform.FindInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return transform.FindAllInChildren<T>(); }
        public T GetComponentInParent<T>() { return transform.FindInParent<T>(); }

        public void BroadcastMessage(string methodName, object parameter = null) { Engine.Broadcast(this, methodName, parameter); }

        public static GameObject Find(string name)
        {
            // Matches whole names only, whereas the engine treats a name containing '/' as a path
            // through the hierarchy.
            return Engine.SceneObjects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // A tag that was never defined gives an empty array here, unlike the engine, which
            // throws.
            return Engine.SceneObjects().Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
        }
    }

    public class Component : Object
    {
        GameObject owner;
        public GameObject gameObject { get { return owner; } internal set { owner = value; } }
        public Transform transform { get { return owner.transform; } }
        public override string name { get { return owner.name; } set { owner.name = value; } }
        public string tag { get { return owner.tag; } set { owner.tag = value; } }
        internal bool awoken, started;

        public T GetComponent<T>() { return owner.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return owner.transform.FindInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return owner.transform.FindAllInChildren<T>(); }
        public T GetComponentInParent<T>() { return owner.transform.FindInParent<T>(); }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
        public bool isActiveAndEnabled { get { return enabled && gameObject.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        public static void print(object message) { Debug.Log(message); }
        public void Invoke(string methodName, float time) { Engine.QueueInvoke(this, methodName, time); }
        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new() { return new T(); }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        /// <summary>
        /// The attribute is ignored, so AddComponent adds no required components, unlike the
        /// engine.
        /// </summary>
        public RequireComponent(Type requiredComponent) { }
    }

    public sealed class Coroutine
    {
        internal IEnumerator routine;
        internal MonoBehaviour owner;
        internal object waitingOn;
    }

    public abstract class CustomYieldInstruction
    {
        public abstract bool keepWaiting { get; }
    }

    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        readonly float until;
        public WaitForSecondsRealtime(float time) { until = Time.realtimeSinceStartup + time; }
        public override bool keepWaiting { get { return Time.realtimeSinceStartup < until; } }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.Error.WriteLine(message); }
    }
}
