// Stand-in for the Unity engine (not the engine): Object, Component, Behaviour, MonoBehaviour, GameObject and
// ScriptableObject. Keeps the object/component model in memory (names, tags, activation, components, messages);
// EngineHost (CoreHost.cs) drives the MonoBehaviour messages frame by frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int nextId;
        internal static int NewId() => System.Threading.Interlocked.Increment(ref nextId);
        internal int instanceId = NewId();
        internal bool destroyed, dontDestroy;
        string objName = "";

        public virtual string name { get => objName; set => objName = value ?? ""; }
        public int GetInstanceID() => instanceId;
        public override string ToString() => name + " (" + GetType().FullName + ")";
        public override int GetHashCode() => instanceId;
        public override bool Equals(object o) => o is Object ob ? this == ob : o == null && destroyed;

        internal static bool Dead(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static bool operator ==(Object a, Object b) => Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !Dead(o);

        public static Object Instantiate(Object original) => Cloner.Clone(original);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Cloner.Clone(original, true, position, rotation);
        public static T Instantiate<T>(T original) where T : Object => (T)Cloner.Clone(original);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Instantiate((Object)original, position, rotation);

        /// <summary>Destroys at the end of the frame (at once when no frame is running), or after t seconds.</summary>
        public static void Destroy(Object obj) => Destroy(obj, 0f);
        public static void Destroy(Object obj, float t)
        {
            if (Dead(obj)) return;
            if (t > 0f || EngineHost.inFrame) EngineHost.DestroyLater(obj, t);
            else DestroyNow(obj);
        }
        public static void DestroyImmediate(Object obj) => DestroyNow(obj);
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets) => DestroyNow(obj);
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.dontDestroy = true; else if (target != null) target.dontDestroy = true;
        }

        internal static void DestroyNow(Object obj)
        {
            if (Dead(obj)) return;
            if (obj is GameObject go) go.DestroyTree();
            else if (obj is Transform tr) Debug.LogError("Destroying the transform component is not permitted: " + tr.name);
            else if (obj is Component c) c.DestroyComponent();
            else { obj.destroyed = true; EngineHost.Call(obj, "OnDestroy"); }
        }

        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
        public static Object FindObjectOfType(Type type) => FindObjectsOfType(type).FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Object => FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
        public static Object[] FindObjectsOfType(Type type)
        {
            var list = new List<Object>();
            foreach (GameObject go in GameObject.all.ToArray())
            {
                if (go.destroyed || !go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) list.Add(go);
                foreach (Component c in go.components)
                    if (type.IsInstanceOfType(c)) list.Add(c);
            }
            return list.ToArray();
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject => go;
        public Transform transform => go?.transform;
        public override string name { get => go != null ? go.name : base.name; set { if (go != null) go.name = value; else base.name = value; } }
        public string tag { get => go.tag; set => go.tag = value; }
        public bool CompareTag(string t) => go.CompareTag(t);

        public T GetComponent<T>() => go.GetComponent<T>();
        public Component GetComponent(Type t) => go.GetComponent(t);
        public Component GetComponent(string t) => go.GetComponent(t);
        public T[] GetComponents<T>() => go.GetComponents<T>();
        public Component[] GetComponents(Type t) => go.GetComponents(t);
        public T GetComponentInChildren<T>(bool includeInactive = false) => go.GetComponentInChildren<T>(includeInactive);
        public Component GetComponentInChildren(Type t) => go.GetComponentInChildren(t);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
        public Component[] GetComponentsInChildren(Type t, bool includeInactive = false) => go.GetComponentsInChildren(t, includeInactive);
        public T GetComponentInParent<T>() => go.GetComponentInParent<T>();
        public Component GetComponentInParent(Type t) => go.GetComponentInParent(t);
        public T[] GetComponentsInParent<T>(bool includeInactive = false) => go.GetComponentsInParent<T>(includeInactive);

        public void SendMessage(string m) => go.SendMessage(m);
        public void SendMessage(string m, object v) => go.SendMessage(m, v);
        public void SendMessage(string m, SendMessageOptions o) => go.SendMessage(m, o);
        public void SendMessage(string m, object v, SendMessageOptions o) => go.SendMessage(m, v, o);
        public void BroadcastMessage(string m) => go.BroadcastMessage(m);
        public void BroadcastMessage(string m, object v) => go.BroadcastMessage(m, v);
        public void BroadcastMessage(string m, object v, SendMessageOptions o) => go.BroadcastMessage(m, v, o);
        public void SendMessageUpwards(string m) => go.SendMessageUpwards(m);
        public void SendMessageUpwards(string m, object v) => go.SendMessageUpwards(m, v);
        public void SendMessageUpwards(string m, object v, SendMessageOptions o) => go.SendMessageUpwards(m, v, o);

        internal void DestroyComponent()
        {
            if (destroyed) return;
            if (this is MonoBehaviour mb) EngineHost.StopAll(mb);
            if (this is Behaviour b && b.awoken && b.enabled && go != null && go.activeInHierarchy) EngineHost.Call(this, "OnDisable");
            if (!(this is Behaviour bb) || bb.awoken) EngineHost.Call(this, "OnDestroy");
            destroyed = true;
            go?.components.Remove(this);
            if (this is Behaviour) EngineHost.behaviours.Remove((Behaviour)this);
        }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        internal bool awoken, started;
        public bool enabled
        {
            get => isEnabled;
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (!awoken || destroyed || go == null || !go.activeInHierarchy) return;
                EngineHost.Call(this, value ? "OnEnable" : "OnDisable");
            }
        }
        public bool isActiveAndEnabled => isEnabled && go != null && go.activeInHierarchy && !destroyed;
    }

    public class MonoBehaviour : Behaviour
    {
        public bool useGUILayout = true;
        public static void print(object message) => Debug.Log(message);

        public void Invoke(string methodName, float time) => EngineHost.AddInvoke(this, methodName, time, -1f);
        public void InvokeRepeating(string methodName, float time, float repeatRate) => EngineHost.AddInvoke(this, methodName, time, repeatRate);
        public void CancelInvoke() => EngineHost.invokes.RemoveAll(i => i.target == this);
        public void CancelInvoke(string methodName) => EngineHost.invokes.RemoveAll(i => i.target == this && i.method == methodName);
        public bool IsInvoking() => EngineHost.invokes.Any(i => i.target == this);
        public bool IsInvoking(string methodName) => EngineHost.invokes.Any(i => i.target == this && i.method == methodName);

        public Coroutine StartCoroutine(IEnumerator routine) => EngineHost.StartCoroutine(this, routine, null);
        public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo m = EngineHost.FindMethod(GetType(), methodName, value == null ? 0 : 1);
            if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            return EngineHost.StartCoroutine(this, (IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value }), methodName);
        }
        public Coroutine StartCoroutine_Auto(IEnumerator routine) => StartCoroutine(routine);
        public void StopCoroutine(IEnumerator routine) => EngineHost.coroutines.ForEach(c => { if (c.owner == this && c.root == routine) c.done = true; });
        public void StopCoroutine(Coroutine routine) { if (routine != null) routine.done = true; }
        public void StopCoroutine(string methodName) => EngineHost.coroutines.ForEach(c => { if (c.owner == this && c.methodName == methodName) c.done = true; });
        public void StopAllCoroutines() => EngineHost.StopAll(this, false);
    }

    public class ScriptableObject : Object
    {
        public static ScriptableObject CreateInstance(Type type)
        {
            var so = (ScriptableObject)Activator.CreateInstance(type, true);
            EngineHost.Call(so, "Awake"); EngineHost.Call(so, "OnEnable");
            return so;
        }
        public static ScriptableObject CreateInstance(string className)
        {
            Type t = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(className) ?? a.GetType("UnityEngine." + className)).FirstOrDefault(x => x != null);
            return t == null ? null : CreateInstance(t);
        }
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool selfActive = true;
        public string tag = "Untagged";
        public int layer;
        public bool isStatic;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, new Type[0]) { }
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            var t = new Transform();
            t.go = this;
            this.components.Add(t);
            all.Add(this);
            foreach (Type c in components) AddComponent(c);
        }
        internal GameObject(string name, bool withTransform) { this.name = name; all.Add(this); }

        public Transform transform => components.Count > 0 ? components[0] as Transform : null;
        public GameObject gameObject => this;
        public bool activeSelf => selfActive;
        public bool activeInHierarchy => selfActive && !destroyed && (transform?.parent == null || transform.parent.gameObject.activeInHierarchy);
        public bool active { get => activeInHierarchy; set => SetActive(value); }
        public bool CompareTag(string t) => tag == t;

        public void SetActive(bool value)
        {
            if (selfActive == value || destroyed) return;
            bool was = activeInHierarchy;
            selfActive = value;
            bool now = activeInHierarchy;
            if (was != now) EngineHost.ActivationChanged(this, now);
        }
        public void SetActiveRecursively(bool value) { SetActive(value); foreach (Transform c in transform) c.gameObject.SetActiveRecursively(value); }

        // --- finding ---
        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            bool rootOnly = name.StartsWith("/");
            string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
            foreach (GameObject g in all.ToArray())
            {
                if (g.destroyed || g.name != parts[0] || (rootOnly && g.transform.parent != null)) continue;
                Transform t = parts.Length > 1 ? g.transform.Find(parts[1]) : g.transform;
                if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
            }
            return null;
        }
        public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);
        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
        public static GameObject[] FindGameObjectsWithTag(string tag) => all.Where(g => !g.destroyed && g.tag == tag && g.activeInHierarchy).ToArray();

        /// <summary>A primitive: a GameObject with a MeshFilter and MeshRenderer (no mesh data is built).</summary>
        public static GameObject CreatePrimitive(PrimitiveType type)
        {
            var g = new GameObject(type.ToString());
            g.AddComponent<MeshFilter>();
            g.AddComponent<MeshRenderer>();
            return g;
        }

        // --- components ---
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            if (type == typeof(Transform)) return null;
            if (typeof(Transform).IsAssignableFrom(type))
            {
                if (transform.GetType() == type) return null;
                return transform.ReplaceWith((Transform)Activator.CreateInstance(type, true));
            }
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type need in rc.types)
                    if (need != null && GetComponent(need) == null && !need.IsAbstract) AddComponent(need);
            var c = (Component)Activator.CreateInstance(type, true);
            AttachComponent(c);
            EngineHost.ComponentAdded(c);
            return c;
        }
        internal void AttachComponent(Component c) { c.go = this; components.Add(c); }

        public T GetComponent<T>() { foreach (Component c in components) if (c is T t) return t; return default; }
        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
        public Component GetComponent(string type) => components.FirstOrDefault(c => c.GetType().Name == type || c.GetType().FullName == type);
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        public Component[] GetComponents(Type type) => components.Where(type.IsInstanceOfType).ToArray();

        IEnumerable<GameObject> Tree(bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) yield break;
            yield return this;
            foreach (Transform c in transform.children.ToArray())
                foreach (GameObject g in c.gameObject.Tree(includeInactive)) yield return g;
        }
        IEnumerable<GameObject> Ancestors() { for (Transform t = transform; t != null; t = t.parent) yield return t.gameObject; }

        public T GetComponentInChildren<T>(bool includeInactive = false) => Tree(includeInactive).SelectMany(g => g.components).OfType<T>().FirstOrDefault();
        public Component GetComponentInChildren(Type type) => GetComponentsInChildren(type).FirstOrDefault();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => Tree(includeInactive).SelectMany(g => g.components).OfType<T>().ToArray();
        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) => Tree(includeInactive).SelectMany(g => g.components).Where(type.IsInstanceOfType).ToArray();
        public T GetComponentInParent<T>() => Ancestors().Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().FirstOrDefault();
        public Component GetComponentInParent(Type type) => Ancestors().Where(g => g.activeInHierarchy).SelectMany(g => g.components).FirstOrDefault(type.IsInstanceOfType);
        public T[] GetComponentsInParent<T>(bool includeInactive = false) => Ancestors().Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();

        // --- messages ---
        public void SendMessage(string m) => SendMessage(m, null, SendMessageOptions.RequireReceiver);
        public void SendMessage(string m, object v) => SendMessage(m, v, SendMessageOptions.RequireReceiver);
        public void SendMessage(string m, SendMessageOptions o) => SendMessage(m, null, o);
        public void SendMessage(string m, object v, SendMessageOptions o)
        {
            if (!Deliver(m, v) && o == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + m + " has no receiver!");
        }
        public void BroadcastMessage(string m) => BroadcastMessage(m, null, SendMessageOptions.RequireReceiver);
        public void BroadcastMessage(string m, object v) => BroadcastMessage(m, v, SendMessageOptions.RequireReceiver);
        public void BroadcastMessage(string m, SendMessageOptions o) => BroadcastMessage(m, null, o);
        public void BroadcastMessage(string m, object v, SendMessageOptions o)
        {
            bool any = false;
            foreach (GameObject g in Tree(false).ToArray()) any |= g.Deliver(m, v);
            if (!any && o == SendMessageOptions.RequireReceiver) Debug.LogError("BroadcastMessage " + m + " has no receiver!");
        }
        public void SendMessageUpwards(string m) => SendMessageUpwards(m, null, SendMessageOptions.RequireReceiver);
        public void SendMessageUpwards(string m, object v) => SendMessageUpwards(m, v, SendMessageOptions.RequireReceiver);
        public void SendMessageUpwards(string m, SendMessageOptions o) => SendMessageUpwards(m, null, o);
        public void SendMessageUpwards(string m, object v, SendMessageOptions o)
        {
            bool any = false;
            foreach (GameObject g in Ancestors().ToArray()) any |= g.Deliver(m, v);
            if (!any && o == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessageUpwards " + m + " has no receiver!");
        }
        bool Deliver(string m, object v)
        {
            if (destroyed || !activeInHierarchy) return false;
            bool any = false;
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour && !c.destroyed) any |= EngineHost.Send(c, m, v);
            return any;
        }

        internal void DestroyTree()
        {
            if (destroyed) return;
            foreach (Transform c in transform.children.ToArray()) c.gameObject.DestroyTree();
            bool act = activeInHierarchy;
            foreach (Component c in components.ToArray())
            {
                if (c is MonoBehaviour mb) EngineHost.StopAll(mb);
                if (c is Behaviour b && b.awoken && b.enabled && act) EngineHost.Call(c, "OnDisable");
            }
            foreach (Component c in components.ToArray())
                if (!(c is Behaviour b) || b.awoken) EngineHost.Call(c, "OnDestroy");
            transform.parent?.children.Remove(transform);
            foreach (Component c in components) { c.destroyed = true; if (c is Behaviour b) EngineHost.behaviours.Remove(b); }
            destroyed = true;
            all.Remove(this);
        }
    }

    /// <summary>Instantiate: copies a GameObject with its children and components (the copy is a root object at the
    /// original's world position and rotation, or at the ones given); references into the copied
    /// hierarchy are re-pointed to the copies. Engine components are copied whole; script fields are copied as
    /// Unity serializes them (public or [SerializeField], not [NonSerialized]); others keep their initial values.</summary>
    static class Cloner
    {
        public static Object Clone(Object original, bool place = false, Vector3 pos = default, Quaternion rot = default)
        {
            if (Object.Dead(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcGo = original as GameObject ?? (original as Component)?.gameObject;
            if (srcGo == null)
            {
                var copy = (Object)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
                copy.instanceId = Object.NewId();
                copy.destroyed = false; copy.dontDestroy = false;
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object>();
            GameObject root = CopyTree(srcGo, null, map);
            root.name = srcGo.name + "(Clone)";
            foreach (var kv in map.ToArray())
                if (kv.Key is Component src) CopyFields(src, (Component)kv.Value, map);
            if (!place) { pos = srcGo.transform.position; rot = srcGo.transform.rotation; }
            root.transform.position = pos; root.transform.rotation = rot;
            if (root.activeInHierarchy) EngineHost.ActivationChanged(root, true);
            return map[original];
        }

        static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            var g = new GameObject(src.name, false) { tag = src.tag, layer = src.layer, isStatic = src.isStatic };
            g.selfActive = src.activeSelf;
            map[src] = g;
            foreach (Component c in src.components)
            {
                Component n = c is Transform || c.GetType().Assembly == typeof(Object).Assembly
                    ? (Component)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(c, null)
                    : (Component)Activator.CreateInstance(c.GetType(), true);
                n.instanceId = Object.NewId();
                if (n is Behaviour b) { b.awoken = b.started = false; }
                if (n is Transform t) { t.children = new List<Transform>(); t.parent_ = null; }
                g.AttachComponent(n);
                map[c] = n;
            }
            if (parent != null) { g.transform.parent_ = parent; parent.children.Add(g.transform); }
            foreach (Transform ch in src.transform.children) CopyTree(ch.gameObject, g.transform, map);
            return g;
        }

        static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
        {
            bool whole = src.GetType().Assembly == typeof(Object).Assembly;
            for (Type t = src.GetType(); t != null && t != typeof(Component); t = t.BaseType)
            {
                bool engineLevel = t.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (t == typeof(Transform) && (f.Name == "children" || f.Name == "parent_")) continue;
                    if (f.IsInitOnly && !engineLevel) continue;
                    if (engineLevel || whole) { f.SetValue(dst, Remap(f.GetValue(src), map, 0, false)); continue; }
                    if (f.IsNotSerialized || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false))) continue;
                    if (!Serializable(f.FieldType)) continue;
                    f.SetValue(dst, Remap(f.GetValue(src), map, 0, true));
                }
            }
            if (dst is Behaviour b) b.awoken = b.started = false;
        }

        static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            if (t.IsValueType) return t.Namespace == "UnityEngine" || t.IsSerializable;
            return t.IsSerializable && !t.IsGenericType && !typeof(Delegate).IsAssignableFrom(t);
        }

        static object Remap(object v, Dictionary<Object, Object> map, int depth, bool deep)
        {
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out Object n) ? n : v;
            if (depth > 6 || v is string || v.GetType().IsPrimitive || v.GetType().IsEnum) return v;
            if (v is Array ma && ma.Rank > 1) return ma.Clone();
            if (v is Array a)
            {
                var copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) copy.SetValue(Remap(a.GetValue(i), map, depth + 1, deep), i);
                return copy;
            }
            if (v is IList l && v.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(v.GetType());
                foreach (object e in l) copy.Add(Remap(e, map, depth + 1, deep));
                return copy;
            }
            if (!deep || (v.GetType().IsValueType && v.GetType().Namespace == "UnityEngine")) return v;
            object dst = v.GetType().IsValueType ? v : Activator.CreateInstance(v.GetType(), true);
            foreach (FieldInfo f in v.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                if (!f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && Serializable(f.FieldType))
                    f.SetValue(dst, Remap(f.GetValue(v), map, depth + 1, true));
            return dst;
        }
    }
}
