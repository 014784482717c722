// Stand-in for the Unity engine: Object, GameObject, Component, Behaviour, MonoBehaviour and Transform.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Root of all engine objects; a destroyed object compares equal to null and converts to false, as in Unity.</summary>
    public class Object
    {
        internal string mName = "";
        internal volatile bool destroyed;

        public virtual string name { get { return mName; } set { mName = value; } }

        public static void Destroy(Object obj) { EngineHost.DestroyLater(obj); }
        public static void DestroyObject(Object obj) { EngineHost.DestroyLater(obj); }
        public static void DestroyImmediate(Object obj) { EngineHost.DestroyNow(obj); }
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (!ReferenceEquals(go, null)) go.keep = true;
        }
        public static Object Instantiate(Object original) { return EngineHost.Clone(original); }

        internal Object ShallowCopy() { return (Object)MemberwiseClone(); }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public override bool Equals(object other) { return ReferenceEquals(this, other) || (other == null && destroyed); }
        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal readonly Transform tr;
        internal bool selfActive = true, isLive, keep, dying;
        string mTag = "Untagged";

        /// <summary>A live, active root object (game code's `new GameObject()`).</summary>
        public GameObject() : this("New Game Object", true) { }
        public GameObject(string name) : this(name, true) { }

        /// <summary>live false: a template (prefab content), not seen by the frame loop until made live.</summary>
        internal GameObject(string name, bool live)
        {
            mName = name ?? "";
            tr = new Transform();
            tr.go = this;
            components.Add(tr);
            if (live) EngineHost.MakeLive(this);
        }

        public Transform transform { get { return tr; } }
        public GameObject gameObject { get { return this; } }
        public int layer { get; set; }
        public string tag { get { return mTag; } set { mTag = value ?? "Untagged"; } }
        public bool activeSelf { get { return selfActive; } }

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = tr; t != null; t = t.parentT) if (!t.go.selfActive) return false;
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (selfActive == value) return;
            EngineHost.Mutate(new[] { this }, () => selfActive = value);
        }

        internal Component[] ComponentSnapshot() { lock (EngineHost.Gate) return components.ToArray(); }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type componentType) { return EngineHost.AddComponent(this, componentType, true); }

        /// <summary>
        /// The first part of that type; when absent and the type is a concrete engine/NGUI/tk2d part
        /// (this assembly), a blank one is added and returned. Game classes give null when absent.
        /// </summary>
        public Component GetComponent(Type type)
        {
            foreach (Component c in ComponentSnapshot())
                if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            return EngineHost.AutoAddable(type) && !destroyed ? AddComponent(type) : null;
        }

        public Component GetComponent(string type)
        {
            foreach (Component c in ComponentSnapshot())
                if (!c.destroyed && c.GetType().Name == type) return c;
            Type t = typeof(GameObject).Assembly.GetType(type) ?? typeof(GameObject).Assembly.GetType("UnityEngine." + type);
            return t != null && EngineHost.AutoAddable(t) && !destroyed ? AddComponent(t) : null;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        /// <summary>Depth first over this object and its active children; else as GetComponent on this object.</summary>
        public T GetComponentInChildren<T>()
        {
            Component found = FindInChildren(typeof(T));
            return (T)(object)(found ?? GetComponent(typeof(T)));
        }

        Component FindInChildren(Type type)
        {
            foreach (Component c in ComponentSnapshot())
                if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            foreach (Transform child in tr.ChildSnapshot())
            {
                if (!child.go.selfActive || child.go.destroyed) continue;
                Component c = child.go.FindInChildren(type);
                if (c != null) return c;
            }
            return null;
        }

        /// <summary>The existing parts of that type on this object and its active children.</summary>
        public T[] GetComponentsInChildren<T>()
        {
            List<T> list = new List<T>();
            CollectInChildren(list);
            return list.ToArray();
        }

        void CollectInChildren<T>(List<T> list)
        {
            foreach (Component c in ComponentSnapshot())
                if (!c.destroyed && c is T t) list.Add(t);
            foreach (Transform child in tr.ChildSnapshot())
                if (child.go.selfActive && !child.go.destroyed) child.go.CollectInChildren(list);
        }

        public static GameObject Find(string name) { return EngineHost.FindOrPlaceholder(name); }
        public static GameObject FindGameObjectWithTag(string tag)
        {
            GameObject[] found = EngineHost.FindTagged(tag, true);
            return found.Length > 0 ? found[0] : null;
        }
        public static GameObject[] FindGameObjectsWithTag(string tag) { return EngineHost.FindTagged(tag, false); }
    }

    public class Component : Object
    {
        internal GameObject go;
        internal bool awoken, started;

        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go == null ? null : go.tr; } }
        public override string name { get { return go == null ? mName : go.name; } set { if (go != null) go.name = value; else mName = value; } }
        public Camera camera { get { return GetComponent<Camera>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }

        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public Component GetComponent(Type type) { return go.GetComponent(type); }
        public Component GetComponent(string type) { return go.GetComponent(type); }
        public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(); }
    }

    public class Behaviour : Component
    {
        internal bool mEnabled = true;
        internal bool onEnabled; // OnEnable was called and OnDisable not since

        public bool enabled
        {
            get { return mEnabled; }
            set
            {
                if (mEnabled == value) return;
                mEnabled = value;
                if (value) EngineHost.ActivateComponent(this);
                else if (onEnabled) { onEnabled = false; EngineHost.Send(this, "OnDisable"); }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time) { EngineHost.AddInvoke(this, methodName, time, -1f); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { EngineHost.AddInvoke(this, methodName, time, repeatRate); }
        public void CancelInvoke() { EngineHost.CancelInvokes(this, null); }
        public void CancelInvoke(string methodName) { EngineHost.CancelInvokes(this, methodName); }
        public bool IsInvoking(string methodName) { return EngineHost.IsInvoking(this, methodName); }
        public Coroutine StartCoroutine(IEnumerator routine) { return EngineHost.StartCoroutine(this, routine); }
    }

    /// <summary>Position and scale only (rotation is kept, never applied); the world position ignores rotation.</summary>
    public class Transform : Component
    {
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();
        internal Vector3 euler;

        internal Transform() { }

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;
        public Quaternion rotation { get; set; } = Quaternion.identity;
        /// <summary>
        /// Rotate only adds the angles to the internal euler sum and leaves rotation as it was,
        /// unlike Unity, where Rotate turns the transform and changes its rotation.
        /// </summary>
        public void Rotate(Vector3 eulerAngles) { euler = euler + eulerAngles; }

        /// <summary>
        /// Game code cannot read lossyScale in this stub because it is internal, while Unity's
        /// Transform.lossyScale is public.
        /// </summary>
        internal Vector3 lossyScale { get { return parentT == null ? localScale : Vector3.Scale(parentT.lossyScale, localScale); } }

        public Vector3 position
        {
            get { return parentT == null ? localPosition : parentT.position + Vector3.Scale(parentT.lossyScale, localPosition); }
            set { localPosition = parentT == null ? value : Vector3.Divide(value - parentT.position, parentT.lossyScale); }
        }

        public int childCount { get { lock (EngineHost.Gate) return children.Count; } }
        public Transform GetChild(int index) { lock (EngineHost.Gate) return children[index]; }
        internal Transform[] ChildSnapshot() { lock (EngineHost.Gate) return children.ToArray(); }

        /// <summary>Setting it keeps the world position and scale, as in Unity. A template put under a live parent becomes live.</summary>
        public Transform parent
        {
            get { return parentT; }
            set
            {
                if (ReferenceEquals(value, parentT)) return;
                for (Transform t = value; t != null; t = t.parentT)
                    if (ReferenceEquals(t, this)) { Debug.LogError("Transform.parent: " + name + " cannot be put under its own child"); return; }
                Vector3 world = position, scale = lossyScale;
                EngineHost.Relink(this, value);
                position = world;
                localScale = parentT == null ? scale : Vector3.Divide(scale, parentT.lossyScale);
            }
        }
    }
}
