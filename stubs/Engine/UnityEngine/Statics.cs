// Stand-in for the Unity engine: the static services (Time, Screen, Input, Debug, PlayerPrefs, Application...) and attributes.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        internal static float mDeltaTime = 1f / 30f;
        internal static float mTime;
        static readonly System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();

        public static float deltaTime { get { return mDeltaTime; } }
        public static float maximumDeltaTime { get { return 0.33333334f; } }
        public static float realtimeSinceStartup { get { return (float)clock.Elapsed.TotalSeconds; } }
        /// <summary>
        /// Always 1 and read-only here, whereas Unity's timeScale can be set to slow or pause time.
        /// </summary>
        public static float timeScale { get { return 1f; } }
        internal static double Now { get { return clock.Elapsed.TotalSeconds; } }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 960 by 640 here; Unity reports the actual screen or window size.
        /// </summary>
        public static int width { get { return 960; } }
        public static int height { get { return 640; } }
    }

    public enum DeviceType { Unknown, Handheld, Console, Desktop }

    /// <summary>
    /// Model, name, type, identifier, processor type and memory size are fixed here, unlike Unity,
    /// which reads them from the device.
    /// </summary>
    public static class SystemInfo
    {
        public static string deviceModel { get { return "StandIn PC"; } }
        public static string deviceName { get { return "StandIn"; } }
        public static DeviceType deviceType { get { return DeviceType.Desktop; } }
        public static string deviceUniqueIdentifier { get { return "0123456789abcdef0123456789abcdef"; } }
        public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
        public static int processorCount { get { return Environment.ProcessorCount; } }
        public static string processorType { get { return "StandIn CPU"; } }
        public static int systemMemorySize { get { return 4096; } }
    }

    public enum KeyCode { None = 0, Backspace = 8, Escape = 27, X = 120 }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        public static bool GetKey(KeyCode key) { lock (EngineHost.Gate) return down.Contains(key); }
        /// <summary>A pressed key is down for one frame only, the frame of its press.</summary>
        public static bool GetKeyDown(KeyCode key) { return GetKey(key); }
        /// <summary>
        /// Always the origin here; Unity gives the pointer's current position.
        /// </summary>
        public static Vector3 mousePosition { get { return Vector3.zero; } }
    }

    public struct LayerMask
    {
        static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
        public static int NameToLayer(string layerName) { return Array.IndexOf(names, layerName ?? "-"); }
    }

    public static class Physics
    {
        // A tap always lands on the ground (the map's collider) where its ray starts.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) { hitInfo = new RaycastHit { point = ray.origin }; return true; }
    }

    public static class GUI
    {
        /// <summary>
        /// Draws nothing and never reports a click here, unlike Unity's immediate-mode GUI.
        /// </summary>
        public static bool Button(Rect position, string text) { return false; }
        public static void Label(Rect position, string text) { }
    }

    /// <summary>Writes to standard error, one line per call.</summary>
    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(Text(message)); }
        public static void Log(object message, Object context) { Console.Error.WriteLine(Text(message)); }
        public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + Text(message)); }
        public static void LogError(object message) { Console.Error.WriteLine("Error: " + Text(message)); }
        static string Text(object message) { return message == null ? "Null" : message.ToString(); }
    }

    /// <summary>Kept in memory for the run (EngineHost.Reset clears them).</summary>
    public static class PlayerPrefs
    {
        internal static readonly ConcurrentDictionary<string, object> values = new ConcurrentDictionary<string, object>();
        public static int GetInt(string key) { return values.TryGetValue(key, out object v) && v is int i ? i : 0; }
        public static string GetString(string key) { return values.TryGetValue(key, out object v) && v is string s ? s : ""; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetString(string key, string value) { values[key] = value ?? ""; }
        /// <summary>
        /// Does nothing here; Unity writes the values to disk so they outlast the run.
        /// </summary>
        public static void Save() { }
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8,
        Android = 11, LinuxPlayer = 13, WP8Player = 20
    }

    public static class Application
    {
        public static RuntimePlatform platform { get { return RuntimePlatform.WindowsPlayer; } }
        public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); } }
        public static void LoadLevel(string name) { EngineHost.RequestLevel(name); }
        public static AsyncOperation LoadLevelAsync(string name) { return EngineHost.RequestLevelAsync(name); }
        public static void OpenURL(string url) { Console.Error.WriteLine("OpenURL " + url); }
        public static void Quit() { EngineHost.QuitRequested = true; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public readonly Type m_Type0;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }
}
