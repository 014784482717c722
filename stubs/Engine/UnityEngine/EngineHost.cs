// Stand-in for the Unity engine: the player loop (frames, life cycle messages, invokes, coroutines, scenes) and its driver API.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    /// <summary>
    /// Runs the engine's main loop for a start program or tests. All engine lists are guarded by Gate and
    /// walked over snapshots, so game threads may create, change or destroy objects while frames run.
    /// </summary>
    public static class EngineHost
    {
        internal static readonly object Gate = new object();
        static readonly Assembly EngineAssembly = typeof(GameObject).Assembly;
        const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        public static string ResourcesRoot = Path.Combine(AppContext.BaseDirectory, "Resources");
        public static string SceneName { get; private set; }
        public static bool QuitRequested { get; internal set; }

        internal static int frameCount;
        static readonly List<GameObject> live = new List<GameObject>();
        static readonly List<Object> toDestroy = new List<Object>();
        static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Coroutine> offThreadStarts = new List<Coroutine>();
        static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        static readonly List<KeyValuePair<string, AsyncOperation>> asyncLoads = new List<KeyValuePair<string, AsyncOperation>>();
        static string pendingLevel;
        static volatile bool inFrame;
        static volatile Thread mainThread;
        static double lastFrame = -1;

        sealed class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public float at, repeat;
        }

        // ---------------------------------------------------------------- driver API

        /// <summary>Destroys all objects at once (no messages) and clears prefs, invokes, coroutines, keys, scene and quit flag.</summary>
        public static void Reset()
        {
            lock (Gate)
            {
                foreach (GameObject go in live) MarkDestroyed(go);
                live.Clear();
                toDestroy.Clear();
                invokes.Clear();
                foreach (Coroutine co in coroutines) co.done = true;
                coroutines.Clear();
                offThreadStarts.Clear();
                pressed.Clear();
                Input.down.Clear();
                asyncLoads.Clear();
                pendingLevel = null;
            }
            Resources.ClearCache();
            PlayerPrefs.values.Clear();
            SceneName = null;
            QuitRequested = false;
            lastFrame = -1;
            Time.mTime = 0f;
            Time.mDeltaTime = 1f / 30f;
            frameCount = 0;
            inFrame = false;
            mainThread = Thread.CurrentThread;
        }

        /// <summary>
        /// One frame: pending async scene loads, Start, Update, due invokes, coroutines, LateUpdate, then the
        /// deferred destroys and a pending LoadLevel. deltaTime is the real time since the last frame, at most 0.1 s.
        /// </summary>
        public static void Frame()
        {
            mainThread = Thread.CurrentThread;
            double now = Time.Now;
            // Unity caps deltaTime at Time.maximumDeltaTime, a third of a second by default; here
            // the cap is 0.1 s, and the first frame after Reset counts as 1/30 s.
            Time.mDeltaTime = lastFrame < 0 ? 1f / 30f : (float)Math.Min(0.1, Math.Max(0.0, now - lastFrame));
            lastFrame = now;
            Time.mTime += Time.mDeltaTime;
            KeyValuePair<string, AsyncOperation>[] loads;
            lock (Gate)
            {
                frameCount++;
                Input.down.Clear();
                Input.down.UnionWith(pressed);
                pressed.Clear();
                loads = asyncLoads.ToArray();
                asyncLoads.Clear();
            }
            inFrame = true;
            try
            {
                foreach (KeyValuePair<string, AsyncOperation> load in loads)
                {
                    // An async load completes whole at the start of the next frame, where Unity's
                    // can take several frames.
                    LoadScene(load.Key);
                    load.Value.done = true;
                }
                EachRunning(false, b =>
                {
                    if (b.started) return;
                    b.started = true;
                    if (Send(b, "Start") is IEnumerator routine && b is MonoBehaviour mb) StartCoroutine(mb, routine);
                });
                EachRunning(true, b => Send(b, "Update"));
                RunInvokes();
                RunCoroutines();
                EachRunning(true, b => Send(b, "LateUpdate"));
                for (int round = 0; round < 10; round++)
                {
                    Object[] doomed;
                    lock (Gate) { doomed = toDestroy.ToArray(); toDestroy.Clear(); }
                    if (doomed.Length == 0) break;
                    foreach (Object o in doomed) DestroyNow(o);
                }
                string level;
                lock (Gate) { level = pendingLevel; pendingLevel = null; }
                if (level != null) LoadScene(level);
            }
            finally
            {
                inFrame = false;
                lock (Gate) Input.down.Clear();
            }
        }

        /// <summary>Frames in real time, about 30 a second, on the calling thread (at least one; stops early on Application.Quit).</summary>
        public static void RunFor(float seconds)
        {
            System.Diagnostics.Stopwatch watch = System.Diagnostics.Stopwatch.StartNew();
            int frames = 0;
            do
            {
                Frame();
                frames++;
                double left = seconds - watch.Elapsed.TotalSeconds;
                double wait = Math.Min(frames / 30.0 - watch.Elapsed.TotalSeconds, left);
                if (wait > 0) Thread.Sleep(TimeSpan.FromSeconds(wait));
            } while (watch.Elapsed.TotalSeconds < seconds && !QuitRequested);
        }

        /// <summary>The live objects (not destroyed, not templates), in creation order.</summary>
        public static List<GameObject> LiveObjects()
        {
            lock (Gate)
            {
                List<GameObject> list = new List<GameObject>(live.Count);
                foreach (GameObject go in live) if (!go.destroyed) list.Add(go);
                return list;
            }
        }

        /// <summary>A live object by name, active ones first; null if none (never a placeholder).</summary>
        public static GameObject FindLive(string name)
        {
            // "PARENT/NAME": the object NAME whose parent is named PARENT (one row of a list of copies).
            int slash = name.LastIndexOf('/');
            string parent = slash < 0 ? null : name.Substring(0, slash);
            name = name.Substring(slash + 1);
            GameObject inactive = null;
            lock (Gate)
            {
                foreach (GameObject go in live)
                {
                    if (go.destroyed || go.name != name) continue;
                    if (parent != null && (go.tr.parentT == null || go.tr.parentT.go.name != parent)) continue;
                    // Unlike GameObject.Find, which finds only active objects, an inactive match
                    // is kept and returned when no active one exists; and "PARENT/NAME" checks
                    // only the direct parent's name, not a full path.
                    if (go.activeInHierarchy) return go;
                    if (inactive == null) inactive = go;
                }
            }
            return inactive;
        }

        /// <summary>Calls method (any visibility, as many parameters as args) on each component of go that has it.</summary>
        public static bool SendTo(GameObject go, string method, params object[] args)
        {
            if (ReferenceEquals(go, null) || go.destroyed) return false;
            bool any = false;
            foreach (Component c in go.ComponentSnapshot())
                if (!c.destroyed && SendToComponent(c, method, args ?? new object[0])) any = true;
            return any;
        }

        /// <summary>SendTo on every live active object; returns how many methods were called.</summary>
        public static int Broadcast(string method, params object[] args)
        {
            int count = 0;
            foreach (GameObject go in LiveObjects())
            {
                if (!Running(go)) continue;
                foreach (Component c in go.ComponentSnapshot())
                    if (!c.destroyed && SendToComponent(c, method, args ?? new object[0])) count++;
            }
            return count;
        }

        /// <summary>The key reads as down (Input.GetKey) during the next frame only.</summary>
        public static void PressKey(KeyCode key)
        {
            lock (Gate) pressed.Add(key);
        }

        // ---------------------------------------------------------------- messages

        static readonly ConcurrentDictionary<(Type, string), MethodInfo> messages = new ConcurrentDictionary<(Type, string), MethodInfo>();
        static readonly ConcurrentDictionary<(Type, string, int), MethodInfo[]> methodSets = new ConcurrentDictionary<(Type, string, int), MethodInfo[]>();

        static bool IsEngineBase(Type t)
        {
            return t == null || t == typeof(MonoBehaviour) || t == typeof(Behaviour) || t == typeof(Component) || t == typeof(Object) || t == typeof(object);
        }

        /// <summary>The parameterless instance method of that name, of any visibility, declared by the class or a base class.</summary>
        static MethodInfo FindMessage(Type type, string name)
        {
            return messages.GetOrAdd((type, name), key =>
            {
                for (Type t = key.Item1; !IsEngineBase(t); t = t.BaseType)
                {
                    MethodInfo m = t.GetMethod(key.Item2, AnyInstance, null, Type.EmptyTypes, null);
                    if (m != null) return m;
                }
                return null;
            });
        }

        static MethodInfo[] FindMethods(Type type, string name, int argCount)
        {
            return methodSets.GetOrAdd((type, name, argCount), key =>
            {
                List<MethodInfo> list = new List<MethodInfo>();
                for (Type t = key.Item1; !IsEngineBase(t); t = t.BaseType)
                    foreach (MethodInfo m in t.GetMethods(AnyInstance))
                        if (m.Name == key.Item2 && !m.IsGenericMethodDefinition && m.GetParameters().Length == key.Item3) list.Add(m);
                return list.ToArray();
            });
        }

        /// <summary>Calls a life cycle message if the component's class declares it; exceptions are logged.</summary>
        internal static object Send(Component c, string message)
        {
            MethodInfo m = FindMessage(c.GetType(), message);
            return m == null ? null : Call(c, m, null);
        }

        static object Call(object target, MethodInfo m, object[] args)
        {
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { LogException(e.InnerException ?? e); }
            catch (Exception e) { LogException(e); }
            return null;
        }

        internal static void LogException(Exception e)
        {
            Debug.LogError(e.ToString());
        }

        static bool SendToComponent(Component c, string method, object[] args)
        {
            foreach (MethodInfo m in FindMethods(c.GetType(), method, args.Length))
            {
                object[] converted = Convert(args, m.GetParameters());
                if (converted == null) continue;
                Call(c, m, converted);
                return true;
            }
            return false;
        }

        static object[] Convert(object[] args, ParameterInfo[] ps)
        {
            object[] result = new object[args.Length];
            for (int i = 0; i < args.Length; i++)
            {
                Type p = ps[i].ParameterType;
                object a = args[i];
                if (a == null ? !p.IsValueType : p.IsInstanceOfType(a)) { result[i] = a; continue; }
                // A button's message carries the button (UIButtonMessage sends its object): a name gives that object.
                if (p == typeof(GameObject) && a is string s) { result[i] = FindOrPlaceholder(s); continue; }
                if (a == null || !(a is IConvertible)) return null;
                // Unlike Unity's SendMessage, an argument of another type is converted (for
                // example the string "3" to an int, or a name to an enum value, ignoring case, by
                // invariant culture) rather than rejected; a method whose arguments can't be
                // converted is skipped and the next overload is tried.
                try { result[i] = p.IsEnum ? Enum.Parse(p, a.ToString(), true) : System.Convert.ChangeType(a, p, CultureInfo.InvariantCulture); }
                catch (Exception) { return null; }
            }
            return result;
        }

        // ---------------------------------------------------------------- life cycle

        static bool Running(GameObject go)
        {
            return go.isLive && !go.destroyed && go.activeInHierarchy;
        }

        static bool Alive(MonoBehaviour owner)
        {
            return !owner.destroyed && owner.go != null && Running(owner.go);
        }

        static List<GameObject> Subtree(GameObject root)
        {
            List<GameObject> list = new List<GameObject>();
            Stack<GameObject> stack = new Stack<GameObject>();
            stack.Push(root);
            while (stack.Count > 0)
            {
                GameObject go = stack.Pop();
                list.Add(go);
                Transform[] kids = go.tr.ChildSnapshot();
                for (int i = kids.Length - 1; i >= 0; i--) stack.Push(kids[i].go);
            }
            return list;
        }

        /// <summary>Makes a template tree live (registered, in creation order) and wakes it if active.</summary>
        internal static void MakeLive(GameObject root)
        {
            Mutate(new[] { root }, () => Register(root));
        }

        static void Register(GameObject root)
        {
            foreach (GameObject go in Subtree(root))
            {
                if (go.isLive || go.destroyed) continue;
                go.isLive = true;
                lock (Gate) live.Add(go);
            }
        }

        /// <summary>
        /// Runs a change of activity, parent or liveness, then wakes (Awake, OnEnable) the objects of the trees
        /// that started running and sends OnDisable to those that stopped (their coroutines and invokes end).
        /// </summary>
        internal static void Mutate(GameObject[] roots, Action change)
        {
            List<GameObject> nodes = new List<GameObject>();
            foreach (GameObject r in roots) nodes.AddRange(Subtree(r));
            bool[] before = new bool[nodes.Count];
            for (int i = 0; i < nodes.Count; i++) before[i] = Running(nodes[i]);
            change();
            for (int i = 0; i < nodes.Count; i++)
            {
                bool after = Running(nodes[i]);
                if (after && !before[i]) foreach (Component c in nodes[i].ComponentSnapshot()) ActivateComponent(c);
                else if (before[i] && !after) Deactivate(nodes[i]);
            }
        }

        /// <summary>Puts child under parent (or at the root) keeping its local values; a template under a live parent becomes live.</summary>
        internal static void Relink(Transform child, Transform parent)
        {
            // Unity's Transform.parent setter keeps the world position and so changes the local
            // values; here the local position and scale stay as they were, so a child's world
            // placement follows its new parent.
            Mutate(new[] { child.go }, () =>
            {
                lock (Gate)
                {
                    if (child.parentT != null) child.parentT.children.Remove(child);
                    child.parentT = parent;
                    if (parent != null) parent.children.Add(child);
                }
                if (parent != null && parent.go.isLive && !child.go.isLive) Register(child.go);
            });
        }

        /// <summary>Awake (once) and OnEnable, if the component's object is live and active.</summary>
        internal static void ActivateComponent(Component c)
        {
            if (c.destroyed || !Running(c.go)) return;
            if (!c.awoken)
            {
                c.awoken = true;
                Send(c, "Awake");
            }
            if (c is Behaviour b && b.mEnabled && !b.onEnabled && !c.destroyed && Running(c.go))
            {
                b.onEnabled = true;
                Send(b, "OnEnable");
            }
        }

        static void Deactivate(GameObject go)
        {
            foreach (Component c in go.ComponentSnapshot())
            {
                if (c is Behaviour b && b.onEnabled)
                {
                    b.onEnabled = false;
                    Send(b, "OnDisable");
                }
            }
            Prune();
        }

        /// <summary>Ends the invokes and coroutines whose object is destroyed or no longer live and active.</summary>
        static void Prune()
        {
            lock (Gate)
            {
                invokes.RemoveAll(i => !Alive(i.owner));
                coroutines.RemoveAll(co =>
                {
                    if (Alive(co.owner)) return false;
                    co.done = true;
                    return true;
                });
            }
        }

        static void EachRunning(bool started, Action<Behaviour> action)
        {
            foreach (GameObject go in LiveObjects())
            {
                if (!Running(go)) continue;
                foreach (Component c in go.ComponentSnapshot())
                    if (c is Behaviour b && b.mEnabled && b.awoken && !b.destroyed && (!started || b.started) && Running(go)) action(b);
            }
        }

        // ---------------------------------------------------------------- components and placeholders

        /// <summary>A concrete part from this stand-in assembly (engine, NGUI, tk2d), other than the base classes and Transform.</summary>
        internal static bool AutoAddable(Type type)
        {
            return type != null && type.Assembly == EngineAssembly && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract
                && type != typeof(Transform) && !IsEngineBase(type);
        }

        internal static Component AddComponent(GameObject go, Type type, bool fillFields)
        {
            if (type == null || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract)
            {
                Debug.LogError("AddComponent: " + type + " is not a concrete component type");
                return null;
            }
            if (type == typeof(Transform)) return go.tr;
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (req.m_Type0 != null && !Has(go, req.m_Type0)) AddComponent(go, req.m_Type0, fillFields);
            Component c;
            try { c = (Component)Activator.CreateInstance(type, true); }
            catch (Exception e) { LogException(e is TargetInvocationException && e.InnerException != null ? e.InnerException : e); return null; }
            c.go = go;
            lock (Gate) go.components.Add(c);
            // Unity leaves a part's fields as they are when it is added at run time; here the null
            // public object fields of a game class are filled with placeholder children before
            // Awake runs.
            if (fillFields && type.Assembly != EngineAssembly) FillPlaceholders(c);
            ActivateComponent(c);
            return c;
        }

        static bool Has(GameObject go, Type type)
        {
            foreach (Component c in go.ComponentSnapshot()) if (!c.destroyed && type.IsInstanceOfType(c)) return true;
            return false;
        }

        /// <summary>
        /// What a scene would have wired: each null public field of a game class typed GameObject, Transform or a
        /// concrete stand-in part gets a child object named after the field (an existing direct child of that name
        /// is used if there is one), holding that part.
        /// </summary>
        static void FillPlaceholders(Component c)
        {
            foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                Type t = f.FieldType;
                if (f.IsDefined(typeof(NonSerializedAttribute), false) || !(t == typeof(GameObject) || t == typeof(Transform) || AutoAddable(t))) continue;
                if (f.GetValue(c) != null) continue;
                GameObject child = null;
                foreach (Transform k in c.go.tr.ChildSnapshot())
                    if (!k.go.destroyed && k.go.name == f.Name) { child = k.go; break; }
                bool fresh = child == null;
                if (fresh) child = new GameObject(f.Name, false);
                object value = t == typeof(GameObject) ? child : t == typeof(Transform) ? (object)child.tr : child.GetComponent(t);
                if (fresh) Relink(child.tr, c.go.tr);
                f.SetValue(c, value);
            }
        }

        // ---------------------------------------------------------------- finding

        internal static GameObject FindOrPlaceholder(string name)
        {
            if (name == null) return null;
            lock (Gate)
            {
                foreach (GameObject go in live)
                    if (!go.destroyed && go.name == name && go.activeInHierarchy) return go;
            }
            // A child that classes.txt names is one of a scene's or prefab's own objects: absent or inactive, it is not found.
            return Resources.DeclaresName(name) ? null : new GameObject(name);
        }

        /// <summary>
        /// The live active objects with that tag. For single, when there is none: null if some classes.txt line declares
        /// the tag (its object is one the code creates), else a new placeholder named after the tag, carrying it.
        /// </summary>
        internal static GameObject[] FindTagged(string tag, bool single)
        {
            List<GameObject> found = new List<GameObject>();
            lock (Gate)
            {
                foreach (GameObject go in live)
                    if (!go.destroyed && go.tag == tag && go.activeInHierarchy) found.Add(go);
            }
            // Unlike GameObject.FindWithTag, which gives null when nothing carries the tag, a
            // single lookup for an undeclared tag creates a placeholder object.
            if (single && found.Count == 0 && !Resources.DeclaresTag(tag))
            {
                GameObject go = new GameObject(tag);
                go.tag = tag;
                found.Add(go);
            }
            return found.ToArray();
        }

        // ---------------------------------------------------------------- destroy

        internal static void DestroyLater(Object o)
        {
            if (ReferenceEquals(o, null) || o.destroyed) return;
            lock (Gate) toDestroy.Add(o);
        }

        /// <summary>OnDisable and OnDestroy as in Unity (children too), then the object counts as null.</summary>
        internal static void DestroyNow(Object o)
        {
            if (ReferenceEquals(o, null) || o.destroyed) return;
            if (o is Transform t) o = t.go;
            if (o is GameObject root)
            {
                if (root.dying) return;
                List<GameObject> nodes = Subtree(root);
                foreach (GameObject go in nodes) go.dying = true;
                foreach (GameObject go in nodes) Deactivate(go);
                foreach (GameObject go in nodes)
                    foreach (Component c in go.ComponentSnapshot())
                        if (c.awoken && !c.destroyed) Send(c, "OnDestroy");
                lock (Gate)
                {
                    foreach (GameObject go in nodes)
                    {
                        MarkDestroyed(go);
                        live.Remove(go);
                    }
                    if (root.tr.parentT != null) root.tr.parentT.children.Remove(root.tr);
                }
                Prune();
            }
            else if (o is Component c)
            {
                if (c is Behaviour b && b.onEnabled)
                {
                    b.onEnabled = false;
                    Send(b, "OnDisable");
                }
                if (c.awoken) Send(c, "OnDestroy");
                c.destroyed = true;
                if (c.go != null) lock (Gate) c.go.components.Remove(c);
                Prune();
            }
            else o.destroyed = true;
        }

        static void MarkDestroyed(GameObject go)
        {
            lock (Gate)
            {
                go.destroyed = true;
                foreach (Component c in go.components) c.destroyed = true;
            }
        }

        internal static void MarkDestroyedTree(GameObject root)
        {
            foreach (GameObject go in Subtree(root)) MarkDestroyed(go);
        }

        // ---------------------------------------------------------------- instantiate

        /// <summary>
        /// A live copy: same name plus "(Clone)", new parts of the same types with their fields copied (references into
        /// the copied tree point at the copies; arrays and lists are new ones; events are not copied), same children.
        /// </summary>
        internal static Object Clone(Object original)
        {
            if (ReferenceEquals(original, null) || original.destroyed)
                throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.go;
            if (source == null)
            {
                Object copy = original.ShallowCopy();
                copy.mName = original.name + "(Clone)";
                return copy;
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
            GameObject root = CopyNode(source, map, pairs);
            root.mName = source.name + "(Clone)";
            root.tr.localPosition = source.tr.position;
            foreach (KeyValuePair<Component, Component> pair in pairs) CopyFields(pair.Key, pair.Value, map);
            MakeLive(root);
            return map[original];
        }

        static GameObject CopyNode(GameObject src, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            GameObject dst = new GameObject(src.name, false);
            dst.layer = src.layer;
            dst.tag = src.tag;
            dst.selfActive = src.selfActive;
            dst.tr.localPosition = src.tr.localPosition;
            dst.tr.localScale = src.tr.localScale;
            dst.tr.rotation = src.tr.rotation;
            dst.tr.euler = src.tr.euler;
            map[src] = dst;
            map[src.tr] = dst.tr;
            foreach (Component c in src.ComponentSnapshot())
            {
                if (c is Transform || c.destroyed) continue;
                Component k;
                try { k = (Component)Activator.CreateInstance(c.GetType(), true); }
                catch (Exception e) { LogException(e); continue; }
                k.go = dst;
                if (c is Behaviour b) ((Behaviour)k).mEnabled = b.mEnabled;
                dst.components.Add(k);
                map[c] = k;
                pairs.Add(new KeyValuePair<Component, Component>(c, k));
            }
            foreach (Transform child in src.tr.ChildSnapshot())
            {
                if (child.go.destroyed) continue;
                GameObject copy = CopyNode(child.go, map, pairs);
                copy.tr.parentT = dst.tr;
                dst.tr.children.Add(copy.tr);
            }
            return dst;
        }

        static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
        {
            // Unlike Unity's Instantiate, which copies only serialized fields, every instance
            // field is copied here, private and non-serialized ones included; only delegate and
            // event fields are left at their defaults.
            for (Type t = src.GetType(); !IsEngineBase(t); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(AnyInstance))
                    if (!typeof(Delegate).IsAssignableFrom(f.FieldType)) f.SetValue(dst, CopyValue(f.GetValue(src), map));
        }

        static object CopyValue(object v, Dictionary<Object, Object> map)
        {
            if (v is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
            if (v is Array a && a.Rank == 1)
            {
                Array copy = (Array)a.Clone();
                if (!a.GetType().GetElementType().IsValueType)
                    for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), map), i);
                return copy;
            }
            if (v is IList list && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                IList copy = (IList)Activator.CreateInstance(v.GetType());
                foreach (object item in list) copy.Add(CopyValue(item, map));
                return copy;
            }
            return v;
        }

        // ---------------------------------------------------------------- invokes and coroutines

        internal static void AddInvoke(MonoBehaviour owner, string method, float delay, float repeat)
        {
            lock (Gate) invokes.Add(new Invocation { owner = owner, method = method, at = Time.mTime + delay, repeat = repeat });
        }

        internal static void CancelInvokes(MonoBehaviour owner, string method)
        {
            lock (Gate) invokes.RemoveAll(i => ReferenceEquals(i.owner, owner) && (method == null || i.method == method));
        }

        internal static bool IsInvoking(MonoBehaviour owner, string method)
        {
            lock (Gate) return invokes.Exists(i => ReferenceEquals(i.owner, owner) && i.method == method);
        }

        static void RunInvokes()
        {
            List<Invocation> due = new List<Invocation>();
            lock (Gate) foreach (Invocation i in invokes) if (i.at <= Time.mTime) due.Add(i);
            due.Sort((a, b) => a.at.CompareTo(b.at));
            foreach (Invocation i in due)
            {
                MethodInfo m = null;
                lock (Gate)
                {
                    if (!invokes.Contains(i)) continue;
                    if (Alive(i.owner)) m = FindMessage(i.owner.GetType(), i.method);
                    if (m == null || i.repeat < 0f) invokes.Remove(i);
                    else i.at += i.repeat;
                }
                if (m != null) Call(i.owner, m, null);
                else if (Alive(i.owner)) Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.method + " couldn't be called.");
            }
        }

        /// <summary>Runs the routine to its first yield now (on the main thread; from another thread it starts next frame).</summary>
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) return null;
            Coroutine co = new Coroutine(owner, routine);
            if (!Alive(owner))
            {
                Debug.LogWarning("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                co.done = true;
                return co;
            }
            Thread main = mainThread;
            // Unity refuses StartCoroutine from other threads; here the coroutine is queued and
            // its first step runs in the next frame's coroutine pass, so the caller gets a
            // Coroutine that has not run yet.
            if (main != null && main != Thread.CurrentThread)
            {
                lock (Gate) offThreadStarts.Add(co);
                return co;
            }
            co.Step();
            if (!co.done) lock (Gate) coroutines.Add(co);
            return co;
        }

        static void RunCoroutines()
        {
            Coroutine[] starts, running;
            lock (Gate)
            {
                starts = offThreadStarts.ToArray();
                offThreadStarts.Clear();
                running = coroutines.ToArray();
            }
            foreach (Coroutine co in starts)
            {
                if (!Alive(co.owner)) { co.done = true; continue; }
                co.Step();
                if (!co.done) lock (Gate) coroutines.Add(co);
            }
            foreach (Coroutine co in running)
            {
                if (!co.done && !Alive(co.owner)) co.done = true;
                if (!co.done && co.lastFrame != frameCount && co.Ready()) co.Step();
                if (co.done) lock (Gate) coroutines.Remove(co);
            }
        }

        // ---------------------------------------------------------------- scenes

        internal static void RequestLevel(string name)
        {
            if (inFrame) lock (Gate) pendingLevel = name;
            else LoadScene(name);
        }

        internal static AsyncOperation RequestLevelAsync(string name)
        {
            AsyncOperation op = new AsyncOperation();
            lock (Gate) asyncLoads.Add(new KeyValuePair<string, AsyncOperation>(name, op));
            return op;
        }

        /// <summary>Destroys the live roots not kept by DontDestroyOnLoad, then creates and wakes the new scene's roots.</summary>
        static void LoadScene(string name)
        {
            List<GameObject> roots = new List<GameObject>();
            lock (Gate)
            {
                foreach (GameObject go in live)
                    if (!go.destroyed && go.tr.parentT == null && !go.keep) roots.Add(go);
            }
            foreach (GameObject go in roots) DestroyNow(go);
            SceneName = name;
            GameObject[] built = Resources.BuildScene(name).ToArray();
            Mutate(built, () => { foreach (GameObject go in built) Register(go); });
        }
    }
}
