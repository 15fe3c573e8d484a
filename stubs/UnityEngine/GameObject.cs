// Stand-in for the Unity engine (UnityEngine.GameObject): components, activity and lookups over the stand-in's object registry.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Holds a component list that the constructors start with a Transform or RectTransform,
    /// registers itself with Engine, and answers component, activity, name and tag lookups by
    /// walking that list and the transform tree.
    /// </summary>
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool keepOnLoad;
        bool active = true;

        public GameObject() : this("GameObject") { }

        public GameObject(string name) : this(name, new Type[0]) { }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            bool rect = Array.IndexOf(components, typeof(RectTransform)) >= 0;
            Component t = rect ? new RectTransform() : new Transform();
            t.gameObject = this;
            this.components.Add(t);
            tag = "Untagged";
            Engine.Register(this);
            foreach (Type c in components)
                if (c != typeof(Transform) && c != typeof(RectTransform)) AddComponent(c);
        }

        internal GameObject(string name, Transform template)
        {
            this.name = name;
            Component t = template is RectTransform ? new RectTransform() : new Transform();
            t.gameObject = this;
            components.Add(t);
            Engine.Register(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }

        public GameObject gameObject { get { return this; } }

        /// <summary>
        /// Any string is accepted as a tag here, whereas Unity rejects a tag that is not defined in
        /// its tag manager.
        /// </summary>
        public string tag { get; set; }

        public int layer { get; set; }

        public bool activeSelf { get { return active; } }

        internal bool activeRaw { set { active = value; } }

        public bool activeInHierarchy
        {
            get
            {
                if (destroyed) return false;
                Transform p = transform.parent;
                return active && (p == null || p.gameObject.activeInHierarchy);
            }
        }

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            Engine.Refresh(this);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type componentType)
        {
            return Engine.AddComponent(this, componentType, true);
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        /// <summary>
        /// A type that is neither a Component nor an interface just gives null here, while Unity
        /// throws an ArgumentException for it.
        /// </summary>
        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            Collect(this, list);
            return list.ToArray();
        }

        static void Collect<T>(GameObject go, List<T> list)
        {
            foreach (Component c in go.components)
                if (!c.destroyed && c is T) list.Add((T)(object)c);
        }

        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> list = new List<T>();
            CollectInChildren(this, includeInactive, list);
            return list.ToArray();
        }

        static void CollectInChildren<T>(GameObject go, bool includeInactive, List<T> list)
        {
            if (!includeInactive && !go.activeInHierarchy) return;
            Collect(go, list);
            foreach (Transform child in go.transform.children.ToArray())
                CollectInChildren(child.gameObject, includeInactive, list);
        }

        public T GetComponentInParent<T>() { return GetComponentInParent<T>(false); }

        public T GetComponentInParent<T>(bool includeInactive)
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                if (!includeInactive && !t.gameObject.activeInHierarchy) continue;
                List<T> list = new List<T>();
                Collect(t.gameObject, list);
                if (list.Count > 0) return list[0];
            }
            return default(T);
        }

        public static GameObject Find(string name)
        {
            string[] path = name.Split('/');
            foreach (GameObject go in Engine.AllGameObjects())
            {
                if (!go.activeInHierarchy) continue;
                if (path.Length == 1)
                {
                    if (go.name == name) return go;
                    continue;
                }
                bool rootOnly = path[0].Length == 0;
                if (rootOnly && go.transform.parent != null) continue;
                string first = rootOnly ? path[1] : path[0];
                if (go.name != first) continue;
                string rest = string.Join("/", path, rootOnly ? 2 : 1, path.Length - (rootOnly ? 2 : 1));
                Transform found = rest.Length == 0 ? go.transform : go.transform.Find(rest);
                if (found != null && found.gameObject.activeInHierarchy) return found.gameObject;
            }
            return null;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            GameObject[] all = FindGameObjectsWithTag(tag);
            return all.Length > 0 ? all[0] : null;
        }

        /// <summary>
        /// A tag that matches nothing gives an empty array here, with no check that it exists,
        /// unlike Unity, which throws for an undefined tag.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            List<GameObject> list = new List<GameObject>();
            foreach (GameObject go in Engine.AllGameObjects())
                if (go.activeInHierarchy && go.tag == tag) list.Add(go);
            return list.ToArray();
        }
    }
}
