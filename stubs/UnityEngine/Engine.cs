// Stand-in for the Unity engine (the player's object registry and frame loop): life-cycle messages, coroutines, Invoke, destruction, cloning and scene loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Engine
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<Object> destroyQueue = new List<Object>();
        static readonly List<KeyValuePair<double, Object>> delayedDestroys = new List<KeyValuePair<double, Object>>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public double at;
        }

        internal static void Register(GameObject go) { objects.Add(go); }

        // A prefab: the tree leaves the scene (no messages, not found), and its root is active in the copies made of it.
        internal static void MakeAsset(GameObject go)
        {
            List<GameObject> tree = new List<GameObject>();
            Collect(go, tree);
            foreach (GameObject g in tree) objects.Remove(g);
            go.activeRaw = true;
        }

        internal static GameObject[] AllGameObjects() { return objects.ToArray(); }

        static IEnumerable<MonoBehaviour> Behaviours()
        {
            foreach (GameObject go in objects.ToArray())
                foreach (Component c in go.components.ToArray())
                    if (c is MonoBehaviour && !c.destroyed) yield return (MonoBehaviour)c;
        }

        internal static IEnumerable<Object> FindObjects(Type type)
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (!go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) yield return go;
                foreach (Component c in go.components.ToArray())
                    if (!c.destroyed && type.IsInstanceOfType(c)) yield return c;
            }
        }

        // ---- messages ----

        internal static MethodInfo FindMethod(Type type, string name, int parameterCount)
        {
            string key = type.FullName + ":" + name + ":" + parameterCount;
            MethodInfo found;
            if (methods.TryGetValue(key, out found)) return found;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length == parameterCount && !m.ContainsGenericParameters)
                    {
                        found = m;
                        break;
                    }
            methods[key] = found;
            return found;
        }

        internal static object Send(MonoBehaviour mb, string message)
        {
            MethodInfo m = FindMethod(mb.GetType(), message, 0);
            if (m == null) return null;
            try { return m.Invoke(mb, null); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            return null;
        }

        // Awake/OnEnable/OnDisable after any change of activity, enabled state or parent.
        internal static void Refresh(GameObject go)
        {
            if (go.destroyed) return;
            foreach (Component c in go.components.ToArray()) Refresh(go, c as MonoBehaviour);
            foreach (Transform child in go.transform.children.ToArray()) Refresh(child.gameObject);
        }

        internal static void Refresh(GameObject go, MonoBehaviour mb)
        {
            if (mb == null || mb.destroyed) return;
            if (!mb.awoken && go.activeInHierarchy)
            {
                mb.awoken = true;
                Send(mb, "Awake");
            }
            bool live = mb.awoken && !mb.destroyed && mb.enabled && go.activeInHierarchy;
            if (live && !mb.liveEnabled)
            {
                mb.liveEnabled = true;
                Send(mb, "OnEnable");
            }
            else if (!live && mb.liveEnabled)
            {
                mb.liveEnabled = false;
                Send(mb, "OnDisable");
            }
            if (!go.activeInHierarchy) StopCoroutines(mb, null);
        }

        // ---- components ----

        internal static Component AddComponent(GameObject go, Type type, bool refresh)
        {
            if (type == typeof(Transform)) return go.transform;
            if (type == typeof(RectTransform)) return MakeRect(go);
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type req in new[] { r.m_Type0, r.m_Type1 })
                    if (req != null && go.GetComponent(req) == null) AddComponent(go, req, refresh);
            Component c = (Component)Activator.CreateInstance(type, true);
            c.owner = go;
            InitSerialized(c, 0);
            go.components.Add(c);
            // Only the new component wakes, as in Unity (a script adding a component in its Awake isn't enabled early).
            if (refresh) Refresh(go, c as MonoBehaviour);
            return c;
        }

        static RectTransform MakeRect(GameObject go)
        {
            Transform old = go.transform;
            if (old is RectTransform) return (RectTransform)old;
            RectTransform rt = new RectTransform();
            rt.owner = go;
            rt.CopyLocal(old);
            rt.parentT = old.parentT;
            if (old.parentT != null) old.parentT.children[old.parentT.children.IndexOf(old)] = rt;
            foreach (Transform child in old.children)
            {
                child.parentT = rt;
                rt.children.Add(child);
            }
            go.components[0] = rt;
            old.destroyed = true;
            return rt;
        }

        // Unity's serializer gives null arrays, lists and [Serializable] classes of serialized fields an empty value.
        static void InitSerialized(object target, int depth)
        {
            if (depth > 7) return;
            foreach (FieldInfo f in SerializedFields(target.GetType()))
            {
                if (f.GetValue(target) != null) continue;
                Type t = f.FieldType;
                object value = null;
                if (t.IsArray) value = Array.CreateInstance(t.GetElementType(), 0);
                else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) value = Activator.CreateInstance(t);
                else if (IsSerializableClass(t) && t.GetConstructor(Type.EmptyTypes) != null)
                {
                    value = Activator.CreateInstance(t);
                    InitSerialized(value, depth + 1);
                }
                if (value != null) f.SetValue(target, value);
            }
        }

        static bool IsSerializableClass(Type t)
        {
            return t.IsClass && !t.IsAbstract && !typeof(Object).IsAssignableFrom(t) && t != typeof(string)
                && !typeof(Delegate).IsAssignableFrom(t) && t.IsSerializable;
        }

        static bool IsSerializableType(Type t)
        {
            if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializableElement(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializableElement(t.GetGenericArguments()[0]);
            return IsSerializableElement(t);
        }

        static bool IsSerializableElement(Type t)
        {
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
                || (t.IsValueType && (t.Namespace ?? "").StartsWith("UnityEngine")) || IsSerializableClass(t)
                || (t.IsValueType && t.IsSerializable && !t.IsGenericType);
        }

        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

        // Fields that Unity serializes (public or [SerializeField], of a serializable type); in the stand-ins' own
        // classes (UI and friends), all their state.
        static FieldInfo[] SerializedFields(Type type)
        {
            FieldInfo[] result;
            if (fieldCache.TryGetValue(type, out result)) return result;
            List<FieldInfo> list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(object) && t != typeof(Object) && t != typeof(Component)
                && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(Transform); t = t.BaseType)
            {
                bool standIn = t.Assembly == typeof(Engine).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    if (standIn || (!f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && IsSerializableType(f.FieldType)))
                        list.Add(f);
                }
            }
            result = list.ToArray();
            fieldCache[type] = result;
            return result;
        }

        // ---- cloning ----

        internal static Object Clone(Object original, Transform parent, bool worldPositionStays, Vector3? position, Quaternion? rotation)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            if (src == null)
            {
                Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
                map[original] = copy;
                CopyFields(original, copy, map, 0);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            GameObject clone = CloneTree(src, map);
            foreach (KeyValuePair<object, object> pair in new List<KeyValuePair<object, object>>(map))
                if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map, 0);
            clone.name = src.name + "(Clone)";
            Transform t = clone.transform;
            if (parent != null) t.Attach(parent);
            if (position.HasValue)
            {
                t.position = position.Value;
                t.rotation = rotation.Value;
            }
            else if (parent != null && worldPositionStays)
            {
                t.position = src.transform.position;
                t.rotation = src.transform.rotation;
            }
            Refresh(clone);
            return (Object)map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<object, object> map)
        {
            GameObject go = new GameObject(src.name, src.transform);
            go.tag = src.tag;
            go.layer = src.layer;
            go.activeRaw = src.activeSelf;
            go.transform.CopyLocal(src.transform);
            if (src.transform is RectTransform) ((RectTransform)go.transform).CopyRect((RectTransform)src.transform);
            map[src] = go;
            map[src.transform] = go.transform;
            foreach (Component c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.owner = go;
                if (c is Behaviour) ((Behaviour)copy).enabledRaw = ((Behaviour)c).enabled;
                go.components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in src.transform.children)
                CloneTree(child.gameObject, map).transform.Attach(go.transform);
            return go;
        }

        static void CopyFields(object from, object to, Dictionary<object, object> map, int depth)
        {
            foreach (FieldInfo f in SerializedFields(from.GetType()))
                f.SetValue(to, CopyValue(f.GetValue(from), map, depth));
        }

        static object CopyValue(object value, Dictionary<object, object> map, int depth)
        {
            if (value == null) return null;
            object mapped;
            if (value is Object) return map.TryGetValue(value, out mapped) ? mapped : value;
            Type t = value.GetType();
            if (t.IsArray)
            {
                Array src = (Array)value;
                Array copy = Array.CreateInstance(t.GetElementType(), src.Length);
                for (int i = 0; i < src.Length; i++) copy.SetValue(CopyValue(src.GetValue(i), map, depth), i);
                return copy;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList copy = (IList)Activator.CreateInstance(t);
                foreach (object item in (IList)value) copy.Add(CopyValue(item, map, depth));
                return copy;
            }
            if (IsSerializableClass(t) && depth < 7)
            {
                object copy = RuntimeHelpers.GetUninitializedObject(t);
                if (t.GetConstructor(Type.EmptyTypes) != null) copy = Activator.CreateInstance(t);
                CopyFields(value, copy, map, depth + 1);
                return copy;
            }
            return value;
        }

        // ---- coroutines and invokes ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            Coroutine co = new Coroutine(owner, routine);
            coroutines.Add(co);
            co.Step();
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner, IEnumerator routine)
        {
            foreach (Coroutine co in coroutines)
                if (co.owner == (object)owner && (routine == null || co.routine == routine)) co.Stop();
        }

        // A coroutine waiting for a nested one goes on as soon as that one ends.
        internal static void ResumeWaitersOf(Coroutine finished)
        {
            foreach (Coroutine co in coroutines.ToArray())
                if (co.WaitsFor(finished)) co.Step();
        }

        static void ResumeCoroutines(int phase)
        {
            foreach (Coroutine co in coroutines.ToArray()) co.Resume(phase);
            coroutines.RemoveAll(c => c.done);
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time)
        {
            invokes.Add(new Invocation { owner = owner, method = method, at = Time.timeExact + time });
        }

        internal static void CancelInvokes(MonoBehaviour owner) { invokes.RemoveAll(i => i.owner == (object)owner); }

        static void RunInvokes()
        {
            foreach (Invocation i in invokes.ToArray())
            {
                if (i.owner.destroyed) invokes.Remove(i);
                else if (Time.timeExact + 1e-6 >= i.at && invokes.Remove(i)) Send(i.owner, i.method);
            }
        }

        // ---- destruction ----

        internal static void QueueDestroy(Object obj, float delay)
        {
            if (delay > 0f) delayedDestroys.Add(new KeyValuePair<double, Object>(Time.timeExact + delay, obj));
            else destroyQueue.Add(obj);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            GameObject go = obj as GameObject;
            Component comp = obj as Component;
            if (go != null)
            {
                List<GameObject> tree = new List<GameObject>();
                Collect(go, tree);
                foreach (GameObject g in tree)
                    foreach (Component c in g.components.ToArray())
                        Disable(c as MonoBehaviour);
                foreach (GameObject g in tree)
                    foreach (Component c in g.components.ToArray())
                        if (c is MonoBehaviour && ((MonoBehaviour)c).awoken && !c.destroyed) Send((MonoBehaviour)c, "OnDestroy");
                foreach (GameObject g in tree)
                {
                    foreach (Component c in g.components) Finish(c);
                    g.destroyed = true;
                    objects.Remove(g);
                }
                go.transform.Attach(null);
            }
            else if (comp != null)
            {
                if (comp is Transform)
                {
                    Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
                    return;
                }
                MonoBehaviour mb = comp as MonoBehaviour;
                Disable(mb);
                if (mb != null && mb.awoken) Send(mb, "OnDestroy");
                Finish(comp);
                comp.owner.components.Remove(comp);
            }
            else obj.destroyed = true;
        }

        static void Collect(GameObject go, List<GameObject> tree)
        {
            tree.Add(go);
            foreach (Transform child in go.transform.children) Collect(child.gameObject, tree);
        }

        static void Disable(MonoBehaviour mb)
        {
            if (mb == null || !mb.liveEnabled || mb.destroyed) return;
            mb.liveEnabled = false;
            Send(mb, "OnDisable");
        }

        static void Finish(Component c)
        {
            c.destroyed = true;
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb == null) return;
            StopCoroutines(mb, null);
            CancelInvokes(mb);
        }

        static void RunDestroyQueue()
        {
            foreach (KeyValuePair<double, Object> d in delayedDestroys.ToArray())
                if (Time.timeExact + 1e-6 >= d.Key)
                {
                    delayedDestroys.Remove(d);
                    destroyQueue.Add(d.Value);
                }
            while (destroyQueue.Count > 0)
            {
                Object o = destroyQueue[0];
                destroyQueue.RemoveAt(0);
                DestroyNow(o);
            }
        }

        // ---- frames ----

        internal static void Frame()
        {
            Time.Advance();
            bool any = true;
            while (any)
            {
                any = false;
                foreach (MonoBehaviour mb in Behaviours())
                    if (!mb.started && mb.liveEnabled && !mb.destroyed)
                    {
                        mb.started = true;
                        any = true;
                        IEnumerator routine = Send(mb, "Start") as IEnumerator;
                        if (routine != null) mb.StartCoroutine(routine);
                    }
            }
            // FixedUpdate and the coroutines waiting for it run exactly once a frame here; Unity
            // runs that step zero or more times a frame to keep a fixed timestep, with a physics
            // step and physics messages that nothing here sends.
            Call("FixedUpdate");
            ResumeCoroutines(0);
            Call("Update");
            RunInvokes();
            ResumeCoroutines(1);
            Call("LateUpdate");
            // Nothing is rendered before end-of-frame coroutines resume; in Unity they resume
            // after the frame is rendered and OnGUI has run.
            ResumeCoroutines(2);
            RunDestroyQueue();
            SceneManagement.SceneManager.RunPendingLoad();
        }

        static void Call(string message)
        {
            foreach (MonoBehaviour mb in Behaviours())
                if (mb.started && mb.liveEnabled && !mb.destroyed) Send(mb, message);
        }

        internal static void DestroyScene()
        {
            foreach (GameObject go in objects.ToArray())
                if (!go.destroyed && go.transform.parent == null && !go.keepOnLoad) DestroyNow(go);
        }

        // A new start of the player's scenes: the scene's objects go at once; DontDestroyOnLoad ones stay, as they
        // do for the whole life of a player (static holders such as the game's CoroutineStarter keep them).
        internal static void Reset()
        {
            DestroyScene();
            coroutines.Clear();
            invokes.Clear();
            destroyQueue.Clear();
            delayedDestroys.Clear();
        }
    }
}
