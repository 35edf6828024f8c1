// Stand-in for the game engine, which can't be had here: objects, components, their life cycle,
// frames, coroutines, time and input, as far as the project's components call them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        /// <summary>
        /// Only a null reference tests false here, unlike Unity, where a destroyed object also
        /// tests false.
        /// </summary>
        public static implicit operator bool(Object o) { return o != null; }

        /// <summary>
        /// This stub destroys at once, unlike Unity, which delays destruction until the end of the
        /// current frame.
        /// </summary>
        public static void Destroy(Object o)
        {
            var go = o as GameObject;
            if (go != null)
            {
                foreach (var child in go.transform.children.ToList())
                    Destroy(child.gameObject);
                foreach (var c in go.components.ToList())
                    Destroy(c);
                go.transform.SetParent(null);
                return;
            }
            var component = (Component)o;
            var mb = component as MonoBehaviour;
            if (mb != null && Host.behaviours.Remove(mb) && mb.awoken)
            {
                if (mb.gameObject.activeInHierarchy)
                    Host.Disable(mb);
                mb.Call("OnDestroy");
            }
            component.gameObject.components.Remove(component);
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
        }

        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            var tree = new List<GameObject>();
            Collect(tree);
            var before = tree.Select(g => g.activeInHierarchy).ToList();
            activeSelf = value;
            for (int i = 0; i < tree.Count; i++)
            {
                if (before[i] == tree[i].activeInHierarchy)
                    continue;
                foreach (var mb in tree[i].components.OfType<MonoBehaviour>().ToList())
                {
                    if (before[i])
                        Host.Disable(mb);
                    else
                        Host.Enable(mb);
                }
            }
        }

        void Collect(List<GameObject> tree)
        {
            tree.Add(this);
            foreach (var child in transform.children)
                child.gameObject.Collect(tree);
        }

        /// <summary>Sets the new component up as the scene's serializer would: each null public
        /// curve, event or [Serializable] class field gets a new instance.</summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T();
            c.gameObject = this;
            foreach (var f in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (f.GetValue(c) == null && f.FieldType.IsDefined(typeof(SerializableAttribute), false) && f.FieldType.GetConstructor(Type.EmptyTypes) != null)
                    f.SetValue(c, Activator.CreateInstance(f.FieldType));
            }
            components.Add(c);
            var mb = c as MonoBehaviour;
            if (mb != null)
            {
                Host.behaviours.Add(mb);
                if (activeInHierarchy)
                    Host.Enable(mb);
            }
            return c;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

        /// <summary>Calls the named message on every component of the object.</summary>
        public void SendMessage(string methodName)
        {
            // A name that no component has is skipped silently here, unlike Unity, whose
            // SendMessage logs an error when nothing receives it.
            foreach (var c in gameObject.components.ToList())
                c.Call(methodName);
        }

        /// <summary>Calls the most derived parameterless method of that name, private ones too.</summary>
        internal void Call(string message)
        {
            for (var t = GetType(); t != null; t = t.BaseType)
            {
                var m = t.GetMethod(message, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
                if (m != null)
                {
                    m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
                    return;
                }
            }
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent { get; private set; }
        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);
        public Vector3 localEulerAngles
        {
            get { return localRotation.eulerAngles; }
            set { localRotation = Quaternion.Euler(value); }
        }

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + parent.TransformVector(localPosition); }
            set { localPosition = parent == null ? value : parent.InverseTransformVector(value - parent.position); }
        }

        public Quaternion rotation
        {
            get { return parent == null ? localRotation : parent.rotation * localRotation; }
            set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
        }

        public void SetParent(Transform newParent)
        {
            if (parent != null)
                parent.children.Remove(this);
            parent = newParent;
            if (parent != null)
                parent.children.Add(this);
        }

        public int GetSiblingIndex()
        {
            return parent == null ? 0 : parent.children.IndexOf(this);
        }

        /// <summary>A vector in this transform's space to world space: rotation and scale, not position.</summary>
        public Vector3 TransformVector(Vector3 v)
        {
            var local = localRotation * new Vector3(v.x * localScale.x, v.y * localScale.y, v.z * localScale.z);
            return parent == null ? local : parent.TransformVector(local);
        }

        Vector3 InverseTransformVector(Vector3 v)
        {
            var local = Quaternion.Inverse(localRotation) * (parent == null ? v : parent.InverseTransformVector(v));
            return new Vector3(local.x / localScale.x, local.y / localScale.y, local.z / localScale.z);
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            // This stub returns null silently for an inactive object, whereas Unity also logs an
            // error.
            if (!gameObject.activeInHierarchy)
                return null;
            var c = new Coroutine { owner = this, routine = routine };
            if (Host.Advance(c))
                Host.coroutines.Add(c);
            return c;
        }

        public void StopAllCoroutines()
        {
            Host.coroutines.RemoveAll(c => c.owner == this);
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal int frame;
        internal float resumeAt;
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>The host's part: runs frames, releases keys and starts each run from a clean scene.</summary>
    public static class Host
    {
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static int frameCount;

        public static void Reset()
        {
            behaviours.Clear();
            coroutines.Clear();
            frameCount = 0;
            Time.time = Time.deltaTime = 0;
            Input.released = null;
            PlayerPrefs.DeleteAll();
            Debug.isDebugBuild = Application.isEditor = false;
            UnityEngine.EventSystems.EventSystem.current = null;
        }

        /// <summary>Input.GetKeyUp reports the key during the next frame.</summary>
        public static void ReleaseKey(KeyCode key)
        {
            Input.released = key;
        }

        /// <summary>
        /// This stub sends only Update and LateUpdate, never Start or FixedUpdate, unlike Unity.
        /// </summary>
        public static void Frame(float deltaTime)
        {
            frameCount++;
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            Send("Update");
            foreach (var c in coroutines.ToList())
            {
                if (coroutines.Contains(c) && frameCount > c.frame && Time.time >= c.resumeAt && !Advance(c))
                    coroutines.Remove(c);
            }
            Send("LateUpdate");
            Input.released = null;
        }

        static void Send(string message)
        {
            foreach (var mb in behaviours.ToList())
            {
                if (behaviours.Contains(mb) && mb.awoken && mb.gameObject.activeInHierarchy)
                    mb.Call(message);
            }
        }

        internal static bool Advance(Coroutine c)
        {
            if (!c.routine.MoveNext())
                return false;
            var wait = c.routine.Current as WaitForSeconds;
            c.frame = frameCount;
            c.resumeAt = Time.time + (wait == null ? 0 : wait.seconds);
            return true;
        }

        internal static void Enable(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                mb.Call("Awake");
            }
            if (mb.gameObject.activeInHierarchy)
                mb.Call("OnEnable");
        }

        internal static void Disable(MonoBehaviour mb)
        {
            mb.Call("OnDisable");
            mb.StopAllCoroutines();
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    public enum KeyCode { BackQuote = 96 }

    public static class Input
    {
        internal static KeyCode? released;

        public static bool GetKeyUp(KeyCode key) { return released == key; }
    }

    public static class Debug
    {
        public static bool isDebugBuild;

        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class Application
    {
        public static bool isEditor;
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in memory in this stub, unlike Unity, which keeps them on disk between
        /// runs.
        /// </summary>
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static bool HasKey(string key) { return ints.ContainsKey(key); }
        public static int GetInt(string key, int defaultValue = 0) { return ints.TryGetValue(key, out var v) ? v : defaultValue; }
        public static void SetInt(string key, int value) { ints[key] = value; }
        public static void DeleteAll() { ints.Clear(); }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public abstract class PropertyAttribute : Attribute { }

    public class HeaderAttribute : PropertyAttribute
    {
        public readonly string header;
        public HeaderAttribute(string header) { this.header = header; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditModeAttribute : Attribute { }
}
