// Stand-in for the Unity engine: Resources (data files, prefab templates, blank art) and the scene/prefab list classes.txt.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// Loads from EngineHost.ResourcesRoot. A data file (.txt, .json, .xml, .bytes, none or any other extension) gives a
    /// TextAsset; a prefab gives a template GameObject (from its classes.txt line, else blank); other art a blank object.
    /// The same path gives the same object for the run.
    /// </summary>
    public static class Resources
    {
        static readonly object loadLock = new object();
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        static readonly string[] dataExtensions = { "", ".txt", ".json", ".xml", ".bytes" };

        public static Object Load(string path) { return Load(path, null); }

        public static Object Load(string path, Type systemTypeInstance)
        {
            path = (path ?? "").Replace('\\', '/').Trim().Trim('/');
            Type type = systemTypeInstance;
            lock (loadLock)
            {
                if (type == null || type == typeof(Object)) return (Object)LoadText(path) ?? Template(path);
                if (typeof(TextAsset).IsAssignableFrom(type)) return LoadText(path);
                if (type == typeof(GameObject)) return Template(path);
                if (typeof(Component).IsAssignableFrom(type)) return Template(path).GetComponent(type);
                if (!typeof(Object).IsAssignableFrom(type) || type.IsAbstract) return null;
                string key = "asset:" + type.FullName + ":" + path;
                if (cache.TryGetValue(key, out Object asset)) return asset;
                try { asset = (Object)Activator.CreateInstance(type, true); }
                catch (Exception e) { EngineHost.LogException(e); return null; }
                asset.mName = LastSegment(path);
                cache[key] = asset;
                return asset;
            }
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            AsyncOperation op = new AsyncOperation();
            op.done = true;
            return op;
        }

        internal static bool DeclaresTag(string tag)
        {
            lock (loadLock) return ClassList.DeclaresTag(tag);
        }

        internal static bool DeclaresName(string name)
        {
            lock (loadLock) return ClassList.DeclaresName(name);
        }

        internal static void ClearCache()
        {
            lock (loadLock)
            {
                foreach (Object o in cache.Values)
                {
                    if (o is GameObject go) EngineHost.MarkDestroyedTree(go);
                    else o.destroyed = true;
                }
                cache.Clear();
                ClassList.Clear();
            }
        }

        static string LastSegment(string path)
        {
            int slash = path.LastIndexOf('/');
            return slash < 0 ? path : path.Substring(slash + 1);
        }

        static TextAsset LoadText(string path)
        {
            if (path.Length == 0) return null;
            string key = "text:" + path;
            if (cache.TryGetValue(key, out Object cached)) return (TextAsset)cached;
            string file = FindDataFile(Path.Combine(EngineHost.ResourcesRoot, path));
            if (file == null) return null;
            TextAsset asset = new TextAsset(File.ReadAllText(file, Encoding.UTF8));
            asset.mName = LastSegment(path);
            cache[key] = asset;
            return asset;
        }

        static string FindDataFile(string full)
        {
            foreach (string ext in dataExtensions)
                if (File.Exists(full + ext)) return full + ext;
            string dir = Path.GetDirectoryName(full), leaf = Path.GetFileName(full);
            if (!Directory.Exists(dir)) return null;
            foreach (string f in Directory.EnumerateFiles(dir))
                if (string.Equals(Path.GetFileNameWithoutExtension(f), leaf, StringComparison.OrdinalIgnoreCase)
                    || string.Equals(Path.GetFileName(f), leaf, StringComparison.OrdinalIgnoreCase)) return f;
            return null;
        }

        /// <summary>The prefab template at path: not live, built once from its classes.txt lines, else blank.</summary>
        static GameObject Template(string path)
        {
            string key = "prefab:" + path;
            if (cache.TryGetValue(key, out Object cached) && !cached.destroyed) return (GameObject)cached;
            GameObject go = new GameObject(LastSegment(path), false);
            List<ClassList.Node> nodes = ClassList.Entries(path);
            if (nodes != null) foreach (ClassList.Node n in nodes) { Fill(go, n); Link(go, n); }
            cache[key] = go;
            return go;
        }

        /// <summary>
        /// The root objects of a scene, not yet live: one per classes.txt line of that scene, named after its first
        /// class (or the scene's name when the line has none).
        /// </summary>
        internal static List<GameObject> BuildScene(string scene)
        {
            List<GameObject> roots = new List<GameObject>();
            List<ClassList.Node> nodes;
            lock (loadLock) nodes = ClassList.Entries(scene);
            if (nodes == null) return roots;
            foreach (ClassList.Node n in nodes)
            {
                GameObject go = new GameObject(n.Classes.Count > 0 ? n.Classes[0] : scene, false);
                Fill(go, n);
                Link(go, n);
                roots.Add(go);
            }
            return roots;
        }

        /// <summary>Named children first (so fields of the same name use them), then the node's classes.</summary>
        static void Fill(GameObject go, ClassList.Node node)
        {
            if (node.Tag != null) go.tag = node.Tag;
            if (node.Inactive) go.SetActive(false);
            foreach (ClassList.Node childNode in node.Children)
            {
                GameObject child = null;
                foreach (Transform t in go.tr.ChildSnapshot())
                    if (t.go.name == childNode.Name) { child = t.go; break; }
                if (child == null)
                {
                    child = new GameObject(childNode.Name, false);
                    EngineHost.Relink(child.tr, go.tr);
                }
                Fill(child, childNode);
            }
            foreach (string name in node.Classes)
            {
                Type type = ClassList.FindClass(name);
                if (type == null) Debug.LogError("classes.txt: no component class named " + name);
                else EngineHost.AddComponent(go, type, true);
            }
        }

        /// <summary>
        /// `[ref=FIELD]` on a line: that object is what the scene dragged into each public GameObject or Transform field
        /// named FIELD of the classes anywhere in the same entry (e.g. a panel's root in a field of a part below it).
        /// </summary>
        static void Link(GameObject root, ClassList.Node node)
        {
            Dictionary<string, GameObject> refs = new Dictionary<string, GameObject>();
            Collect(root, node, refs);
            if (refs.Count > 0) Assign(root, refs);
        }

        static void Collect(GameObject go, ClassList.Node node, Dictionary<string, GameObject> refs)
        {
            if (node.Ref != null) refs[node.Ref] = go;
            foreach (ClassList.Node childNode in node.Children)
                foreach (Transform t in go.tr.ChildSnapshot())
                    if (t.go.name == childNode.Name) { Collect(t.go, childNode, refs); break; }
        }

        static void Assign(GameObject go, Dictionary<string, GameObject> refs)
        {
            foreach (Component c in go.ComponentSnapshot())
                foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                {
                    if (!refs.TryGetValue(f.Name, out GameObject target)) continue;
                    if (f.FieldType == typeof(GameObject)) f.SetValue(c, target);
                    else if (f.FieldType == typeof(Transform)) f.SetValue(c, target.tr);
                }
            foreach (Transform t in go.tr.ChildSnapshot()) Assign(t.go, refs);
        }
    }

    /// <summary>
    /// classes.txt under ResourcesRoot. Each line `KEY [tag=TAG, inactive]: Class1, Class2` (options optional; inactive: the object starts inactive) starts an entry for a
    /// scene or a prefab path; lines `KEY/Child/Sub [tag=TAG]: ClassX` right after it name children of that entry. Lines
    /// starting with # are comments. A scene may have several entries (one root each); a prefab's entries are merged.
    /// A tag named on any line is one the code's own objects carry: FindGameObjectWithTag gives null, not a
    /// placeholder, while no live object has it; likewise GameObject.Find of a child name named here.
    /// </summary>
    internal static class ClassList
    {
        internal sealed class Node
        {
            public string Name, Tag;
            public bool Inactive;
            public readonly List<string> Classes = new List<string>();
            public readonly List<Node> Children = new List<Node>();

            public Node Child(string name)
            {
                foreach (Node n in Children) if (n.Name == name) return n;
                Node child = new Node { Name = name };
                Children.Add(child);
                return child;
            }

            public string Ref;
        }

        static Dictionary<string, List<Node>> entries;
        static readonly HashSet<string> tags = new HashSet<string>();
        static readonly HashSet<string> names = new HashSet<string>();
        static string loadedFrom;
        static readonly ConcurrentDictionary<string, Type> types = new ConcurrentDictionary<string, Type>();
        static bool baseDirLoaded;

        internal static void Clear() { entries = null; }

        internal static List<Node> Entries(string key)
        {
            Ensure();
            return entries.TryGetValue(key, out List<Node> list) ? list : null;
        }

        internal static bool DeclaresName(string name)
        {
            Ensure();
            return names.Contains(name);
        }

        internal static bool DeclaresTag(string tag)
        {
            Ensure();
            return tag != null && tags.Contains(tag);
        }

        static void Ensure()
        {
            string file = Path.Combine(EngineHost.ResourcesRoot, "classes.txt");
            if (entries != null && loadedFrom == file) return;
            tags.Clear();
            names.Clear();
            entries = Parse(file);
            loadedFrom = file;
        }

        static Dictionary<string, List<Node>> Parse(string file)
        {
            Dictionary<string, List<Node>> result = new Dictionary<string, List<Node>>();
            if (!File.Exists(file)) return result;
            Node current = null;
            string currentKey = null;
            foreach (string raw in File.ReadAllLines(file, Encoding.UTF8))
            {
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;
                int colon = line.IndexOf(':');
                string left = colon < 0 ? line : line.Substring(0, colon);
                string right = colon < 0 ? "" : line.Substring(colon + 1);
                string tag = null;
                bool inactive = false;
                string reference = null;
                int bracket = left.IndexOf('[');
                if (bracket >= 0)
                {
                    foreach (string opt in left.Substring(bracket + 1).TrimEnd(' ', ']').Split(',', ' '))
                        if (opt.StartsWith("tag=")) tag = opt.Substring(4).Trim();
                        else if (opt == "inactive") inactive = true;
                        else if (opt.StartsWith("ref=")) reference = opt.Substring(4).Trim();
                    left = left.Substring(0, bracket);
                }
                string key = left.Trim().Replace('\\', '/').Trim('/');
                Node node;
                if (current != null && key.StartsWith(currentKey + "/"))
                {
                    node = current;
                    foreach (string part in key.Substring(currentKey.Length + 1).Split('/'))
                        if (part.Length > 0) names.Add((node = node.Child(part)).Name);
                }
                else
                {
                    node = new Node { Name = key };
                    if (!result.TryGetValue(key, out List<Node> list)) result[key] = list = new List<Node>();
                    list.Add(node);
                    current = node;
                    currentKey = key;
                }
                if (tag != null) tags.Add(node.Tag = tag);
                node.Inactive |= inactive;
                if (reference != null) node.Ref = reference;
                foreach (string cls in right.Split(','))
                    if (cls.Trim().Length > 0) node.Classes.Add(cls.Trim());
            }
            return result;
        }

        /// <summary>A component class by name over all loaded assemblies (and, failing that, the program's folder).</summary>
        internal static Type FindClass(string name)
        {
            if (types.TryGetValue(name, out Type known)) return known;
            Type t = Search(name);
            if (t == null && !baseDirLoaded)
            {
                baseDirLoaded = true;
                HashSet<string> loaded = new HashSet<string>();
                foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies()) loaded.Add(a.GetName().Name);
                foreach (string dll in Directory.GetFiles(AppContext.BaseDirectory, "*.dll"))
                {
                    try
                    {
                        AssemblyName an = AssemblyName.GetAssemblyName(dll);
                        if (!loaded.Contains(an.Name)) Assembly.Load(an);
                    }
                    catch (Exception) { }
                }
                t = Search(name);
            }
            types[name] = t;
            return t;
        }

        static Type Search(string name)
        {
            Assembly[] all = AppDomain.CurrentDomain.GetAssemblies();
            foreach (Assembly a in all)
            {
                if (a.IsDynamic) continue;
                Type t = a.GetType(name, false);
                if (t != null && typeof(Component).IsAssignableFrom(t)) return t;
            }
            foreach (Assembly a in all)
            {
                if (a.IsDynamic) continue;
                Type[] ts;
                try { ts = a.GetTypes(); }
                catch (ReflectionTypeLoadException e) { ts = e.Types; }
                foreach (Type t in ts)
                    if (t != null && t.Name == name && typeof(Component).IsAssignableFrom(t)) return t;
            }
            return null;
        }
    }
}
