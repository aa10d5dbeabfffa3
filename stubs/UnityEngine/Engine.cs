// Stand-in for the Unity engine's scene objects (Object, GameObject, Component, Behaviour, MonoBehaviour,
// Transform) and its frame loop. Unity is not to be had here; the host drives the frames with Engine.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static implicit operator bool(Object o) => (object)o != null && !o.destroyed;

        /// <summary>
        /// Here Destroy takes effect at once and never calls OnDestroy, whereas Unity waits until
        /// the end of the current frame and calls OnDestroy.
        /// </summary>
        public static void Destroy(Object o)
        {
            if (o is GameObject go)
            {
                if (go.activeInHierarchy)
                    GameObject.Notify(go.transform, false);
                go.transform.Detach();
                MarkDestroyed(go.transform);
            }
            else if (o is Component c)
            {
                if (c is MonoBehaviour m)
                {
                    m.enabled = false;
                    m.routines.Clear();
                }
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
        }

        static void MarkDestroyed(Transform t)
        {
            t.gameObject.destroyed = true;
            foreach (Component c in t.gameObject.components)
                c.destroyed = true;
            foreach (Transform child in t)
                MarkDestroyed(child);
        }

        // Copies the whole tree; fields that pointed into the original tree point at the matching copies.
        public static Object Instantiate(Object original, Transform parent, bool worldPositionStays)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            Copy(((GameObject)original).transform, map);
            foreach (Object copy in map.Values)
                Remap(copy, map);
            GameObject root = (GameObject)map[original];
            // Nothing wakes here: the copy's Awake, OnEnable and Start wait for the next
            // Engine.Frame, while Unity calls Awake and OnEnable inside Instantiate for an active
            // copy.
            root.transform.SetParent(parent, worldPositionStays);
            return root;
        }

        static void Copy(Transform t, Dictionary<Object, Object> map)
        {
            map[t.gameObject] = t.gameObject.Clone();
            foreach (Component c in t.gameObject.components)
                map[c] = c.Clone();
            foreach (Transform child in t)
                Copy(child, map);
        }

        static void Remap(Object copy, Dictionary<Object, Object> map)
        {
            for (System.Type type = copy.GetType(); type != null; type = type.BaseType)
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = field.GetValue(copy);
                    System.Type kind = value?.GetType();
                    if (value is IList list && typeof(Object).IsAssignableFrom(kind.IsArray ? kind.GetElementType() : kind.GetGenericArguments()[0]))
                    {
                        IList copies = value is System.Array array ? (IList)array.Clone() : (IList)System.Activator.CreateInstance(kind, value);
                        for (int i = 0; i < list.Count; i++)
                            copies[i] = list[i] is Object item && map.ContainsKey(item) ? map[item] : list[i];
                        field.SetValue(copy, copies);
                    }
                    else if (value is Object o && map.ContainsKey(o))
                        field.SetValue(copy, map[o]);
                }
        }

        internal virtual Object Clone() => (Object)MemberwiseClone();
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.roots.Add(this);
        }

        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public Transform transform => (Transform)components[0];

        /// <summary>
        /// Awake and OnEnable are put off to the next Engine.Frame, while Unity calls Awake during
        /// AddComponent on an active object.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() where T : Component => components.OfType<T>().ToArray();

        public void SetActive(bool value)
        {
            if (activeSelf == value)
                return;
            bool was = activeInHierarchy;
            activeSelf = value;
            if (was != activeInHierarchy)
                Notify(transform, value);
        }

        internal static void Notify(Transform t, bool on)
        {
            foreach (MonoBehaviour m in t.gameObject.components.OfType<MonoBehaviour>().ToArray())
            {
                if (m.awoken && m.enabled)
                    m.Call(on ? "OnEnable" : "OnDisable");
                if (!on)
                    m.routines.Clear();
            }
            foreach (Transform child in t)
                if (child.gameObject.activeSelf)
                    Notify(child, on);
        }

        /// <summary>
        /// A method name that no behaviour has is skipped silently, while Unity's default
        /// SendMessage logs an error when there is no receiver.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (MonoBehaviour m in components.OfType<MonoBehaviour>().ToArray())
                m.Call(methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
        public T[] GetComponents<T>() where T : Component => gameObject.GetComponents<T>();
    }

    public class Behaviour : Component
    {
        bool on = true;

        public bool enabled
        {
            get { return on; }
            set
            {
                if (on == value)
                    return;
                on = value;
                if (this is MonoBehaviour m && m.awoken && gameObject.activeInHierarchy)
                    m.Call(value ? "OnEnable" : "OnDisable");
            }
        }

        public bool isActiveAndEnabled => on && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal class Routine
        {
            public IEnumerator Body;
            public double Until;
        }

        internal bool awoken, started;
        internal List<Routine> routines = new List<Routine>();
        internal bool Live => enabled && !destroyed && gameObject.activeInHierarchy;

        /// <summary>
        /// This returns nothing and runs the first step even on an inactive object, where Unity
        /// returns a Coroutine and refuses to start one on an inactive object.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Routine r = new Routine { Body = routine };
            routines.Add(r);
            Step(r);
        }

        void Step(Routine r)
        {
            if (r.Body.MoveNext())
                r.Until = Engine.now + ((r.Body.Current as WaitForSeconds)?.seconds ?? 0);
            else
                routines.Remove(r);
        }

        internal void Resume()
        {
            foreach (Routine r in routines.ToArray())
                if (routines.Contains(r) && Engine.now + 1e-4 >= r.Until)
                    Step(r);
        }

        internal void Call(string methodName, object value = null)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null)
                method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : new[] { value }, null);
        }

        internal override Object Clone()
        {
            MonoBehaviour m = (MonoBehaviour)base.Clone();
            m.awoken = m.started = false;
            m.routines = new List<Routine>();
            return m;
        }
    }

    public class Transform : Component, IEnumerable
    {
        Transform parentTransform;
        List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        public Transform parent => parentTransform;

        /// <summary>
        /// Only the parents' offsets are added up; the parents' scale and rotation, which Unity
        /// applies, are ignored.
        /// </summary>
        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        public Transform GetChild(int index) => children[index];
        public int GetSiblingIndex() => parentTransform.children.IndexOf(this);

        public void SetParent(Transform parent, bool worldPositionStays = true)
        {
            Vector3 world = position;
            Detach();
            parentTransform = parent;
            if (parent == null)
                Engine.roots.Add(gameObject);
            else
                parent.children.Add(this);
            if (worldPositionStays)
                position = world;
        }

        internal void Detach()
        {
            if (parentTransform == null)
                Engine.roots.Remove(gameObject);
            else
                parentTransform.children.Remove(this);
        }

        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();
    }

    // The host's side: it runs the frames, as Unity's player loop would.
    public static class Engine
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static double now;

        // Clears the scene, the registered assets and the clock.
        public static void Reset()
        {
            foreach (GameObject go in roots.ToArray())
                Object.Destroy(go);
            Resources.assets.Clear();
            now = 0;
        }

        public static void Frame()
        {
            now += Time.deltaTime;
            List<MonoBehaviour> all = new List<MonoBehaviour>();
            foreach (GameObject go in roots.ToArray())
                Collect(go.transform, all);
            foreach (MonoBehaviour m in all)
                if (m.Live && !m.awoken)
                {
                    m.awoken = true;
                    m.Call("Awake");
                    m.Call("OnEnable");
                }
            foreach (MonoBehaviour m in all)
                if (m.Live && m.awoken && !m.started)
                {
                    m.started = true;
                    m.Call("Start");
                }
            foreach (MonoBehaviour m in all)
                if (m.Live && m.started)
                    m.Call("Update");
            foreach (MonoBehaviour m in all)
                m.Resume();
        }

        public static void Run(float seconds)
        {
            for (double end = now + seconds - 1e-4; now < end;)
                Frame();
        }

        static void Collect(Transform t, List<MonoBehaviour> all)
        {
            if (!t.gameObject.activeSelf)
                return;
            all.AddRange(t.gameObject.components.OfType<MonoBehaviour>());
            foreach (Transform child in t)
                Collect(child, all);
        }
    }
}
