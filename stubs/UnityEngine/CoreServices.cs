// Stand-in for the Unity engine (not the engine): Screen, Input (fed by the host), PlayerPrefs (kept in a file),
// Application (paths, platform WindowsPlayer, scene loads recorded; there are no scenes), Debug (to EngineHost.Output),
// the engine's attributes and enums, StaticBatchingUtility (no-op), and AndroidJavaObject/AndroidJavaClass: a stand-in for the
// Android host bridge with no Java side (Call/CallStatic do nothing; Get/GetStatic/Call<T> return default(T), i.e. null).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public static class Screen
    {
        static ScreenOrientation orient = ScreenOrientation.Portrait;
        public static int width = 640, height = 1136;
        public static float dpi = 160f;
        public static bool fullScreen;
        public static int sleepTimeout;
        /// <summary>Setting a portrait or landscape orientation turns the screen: width and height swap when needed.</summary>
        public static ScreenOrientation orientation
        {
            get => orient;
            set
            {
                orient = value;
                bool landscape = value == ScreenOrientation.LandscapeLeft || value == ScreenOrientation.LandscapeRight;
                bool portrait = value == ScreenOrientation.Portrait || value == ScreenOrientation.PortraitUpsideDown;
                if ((landscape && height > width) || (portrait && width > height)) { int w = width; width = height; height = w; }
            }
        }
        public static void SetResolution(int w, int h, bool full) { width = w; height = h; fullScreen = full; }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
        public float deltaTime { get; set; }
        public int tapCount { get; set; }
    }

    /// <summary>Input as the host sets it: mouse, keys, touches and acceleration. "Down"/"Up" edges last one frame.</summary>
    public static class Input
    {
        static Vector3 mouse;
        static readonly bool[] buttons = new bool[3], buttonsDown = new bool[3], buttonsUp = new bool[3];
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(), keysDown = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();
        static Touch[] touchList = new Touch[0];
        static Vector3 accel = new Vector3(0f, 0f, -1f);

        public static bool multiTouchEnabled { get; set; } = true;
        public static Vector3 mousePosition => mouse;
        public static Vector3 acceleration => accel;
        public static bool GetMouseButton(int b) => b >= 0 && b < 3 && buttons[b];
        public static bool GetMouseButtonDown(int b) => b >= 0 && b < 3 && buttonsDown[b];
        public static bool GetMouseButtonUp(int b) => b >= 0 && b < 3 && buttonsUp[b];
        public static bool GetKey(KeyCode k) => keys.Contains(k);
        public static bool GetKeyDown(KeyCode k) => keysDown.Contains(k);
        public static bool GetKeyUp(KeyCode k) => keysUp.Contains(k);
        public static bool anyKey => keys.Count > 0 || buttons.Any(x => x);
        public static bool anyKeyDown => keysDown.Count > 0 || buttonsDown.Any(x => x);
        public static int touchCount => touchList.Length;
        public static Touch[] touches => (Touch[])touchList.Clone();
        public static Touch GetTouch(int i) => touchList[i];

        // host side
        public static void SetMousePosition(Vector3 bottomLeftPixels) => mouse = bottomLeftPixels;
        public static void SetMouseButton(int b, bool down)
        {
            if (buttons[b] == down) return;
            buttons[b] = down;
            if (down) buttonsDown[b] = true; else buttonsUp[b] = true;
        }
        public static void SetKey(KeyCode k, bool down)
        {
            if (down ? keys.Add(k) : keys.Remove(k)) (down ? keysDown : keysUp).Add(k);
        }
        public static void SetTouches(params Touch[] t) => touchList = t ?? new Touch[0];
        public static void SetAcceleration(Vector3 a) => accel = a;

        internal static void EndFrame()
        {
            Array.Clear(buttonsDown, 0, 3); Array.Clear(buttonsUp, 0, 3);
            keysDown.Clear(); keysUp.Clear();
            touchList = touchList.Where(t => t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled)
                .Select(t => { if (t.phase != TouchPhase.Stationary) { t.phase = TouchPhase.Stationary; t.deltaPosition = Vector2.zero; } return t; }).ToArray();
        }
        internal static void Reset()
        {
            EndFrame(); Array.Clear(buttons, 0, 3); keys.Clear();
            touchList = new Touch[0]; mouse = Vector3.zero; accel = new Vector3(0f, 0f, -1f);
        }
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z, Delete = 127,
        UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, Menu = 319, Mouse0 = 323, Mouse1, Mouse2
    }

    /// <summary>PlayerPrefs kept in memory and written to &lt;persistentDataPath&gt;/playerprefs.txt on Save and at the end of
    /// each frame in which something changed (one "i|f|s TAB key TAB value" line each, escaped).</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> prefs;
        static bool dirty;
        static string FilePath => Path.Combine(Application.persistentDataPath, "playerprefs.txt");
        static Dictionary<string, object> Prefs
        {
            get
            {
                if (prefs != null) return prefs;
                prefs = new Dictionary<string, object>();
                if (File.Exists(FilePath))
                    foreach (string line in File.ReadAllLines(FilePath, Encoding.UTF8))
                    {
                        string[] p = line.Split('\t');
                        if (p.Length != 3) continue;
                        string k = Unescape(p[1]), v = Unescape(p[2]);
                        prefs[k] = p[0] == "i" ? int.Parse(v, CultureInfo.InvariantCulture)
                                 : p[0] == "f" ? float.Parse(v, CultureInfo.InvariantCulture) : (object)v;
                    }
                return prefs;
            }
        }
        static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        static string Unescape(string s)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] != '\\' || i + 1 == s.Length) { sb.Append(s[i]); continue; }
                char c = s[++i];
                sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
            }
            return sb.ToString();
        }
        static void Set(string key, object v) { Prefs[key] = v; dirty = true; }

        public static int GetInt(string key, int defaultValue = 0) => Prefs.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => Prefs.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Prefs.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value ?? "");
        public static bool HasKey(string key) => Prefs.ContainsKey(key);
        public static void DeleteKey(string key) { if (Prefs.Remove(key)) dirty = true; }
        public static void DeleteAll() { Prefs.Clear(); dirty = true; }
        public static void Save()
        {
            var sb = new StringBuilder();
            foreach (var kv in Prefs)
            {
                string t = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
                sb.Append(t).Append('\t').Append(Escape(kv.Key)).Append('\t')
                  .Append(Escape(Convert.ToString(kv.Value, CultureInfo.InvariantCulture))).Append('\n');
            }
            File.WriteAllText(FilePath, sb.ToString(), new UTF8Encoding(false));
            dirty = false;
        }
        internal static void Flush() { if (dirty) Save(); }
        internal static void ClearCache() { prefs = null; dirty = false; }
    }

    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }
    public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation }

    public static class Application
    {
        static string persistent;
        public static RuntimePlatform platform = RuntimePlatform.WindowsPlayer;
        public static bool isEditor => platform == RuntimePlatform.WindowsEditor || platform == RuntimePlatform.OSXEditor;
        public static bool isPlaying => true;
        public static bool isMobilePlatform => platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer;
        public static int targetFrameRate = -1;
        public static bool runInBackground;
        /// <summary>The game's asset folder (Unity's Assets): the folder holding EngineHost.ResourcesPath.</summary>
        public static string dataPath => Path.GetDirectoryName(Path.GetFullPath(EngineHost.ResourcesPath).TrimEnd('/', '\\')).Replace('\\', '/');
        public static string streamingAssetsPath => dataPath + "/StreamingAssets";
        /// <summary>A folder under the system temp dir, or the folder named by env QUAVOZA_DATA.</summary>
        public static string persistentDataPath
        {
            get
            {
                if (persistent == null)
                {
                    string env = Environment.GetEnvironmentVariable("QUAVOZA_DATA");
                    persistent = (string.IsNullOrEmpty(env) ? Path.Combine(Path.GetTempPath(), "quavoza-data") : env).Replace('\\', '/');
                    Directory.CreateDirectory(persistent);
                }
                return persistent;
            }
        }
        public static string temporaryCachePath
        {
            get { string p = Path.Combine(Path.GetTempPath(), "quavoza-cache").Replace('\\', '/'); Directory.CreateDirectory(p); return p; }
        }

        public static int loadedLevel { get; private set; }
        public static string loadedLevelName { get; private set; } = "";
        /// <summary>There are no scenes: a load records the name, prints "[scene] name", destroys (at the end of the frame)
        /// the objects not kept with DontDestroyOnLoad (not for additive loads) and sends OnLevelWasLoaded.</summary>
        public static void LoadLevel(string name) => Load(name, -1, false);
        public static void LoadLevel(int index) => Load(null, index, false);
        public static void LoadLevelAdditive(string name) => Load(name, -1, true);
        public static AsyncOperation LoadLevelAsync(string name) { Load(name, -1, false); return new AsyncOperation(); }
        public static AsyncOperation LoadLevelAsync(int index) { Load(null, index, false); return new AsyncOperation(); }
        public static AsyncOperation LoadLevelAdditiveAsync(string name) { Load(name, -1, true); return new AsyncOperation(); }
        internal static void Load(string name, int index, bool additive)
        {
            EngineHost.Print("[scene] " + (name ?? "#" + index));
            if (additive) return;
            loadedLevelName = name ?? ""; loadedLevel = index < 0 ? loadedLevel + 1 : index;
            foreach (GameObject g in GameObject.all.ToArray())
                if (!g.destroyed && g.transform.parent == null && !g.dontDestroy) Object.Destroy(g);
            Time.timeSinceLevelLoad = 0f;
            foreach (GameObject g in GameObject.all.ToArray())
                if (!g.destroyed && g.transform.parent == null && g.dontDestroy) g.BroadcastMessage("OnLevelWasLoaded", loadedLevel, SendMessageOptions.DontRequireReceiver);
        }
        public static void CaptureScreenshot(string filename) { }
        public static void CaptureScreenshot(string filename, int superSize) { }
        public static void OpenURL(string url) => EngineHost.Print("[url] " + url);
        public static void Quit() { EngineHost.QuitRequested = true; PlayerPrefs.Flush(); }
        public static NetworkReachability internetReachability => NetworkReachability.ReachableViaLocalAreaNetwork;
    }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    /// <summary>Log lines go to EngineHost.Output: Log as is, warnings as "[warning] ...", errors as "[error] ...".</summary>
    public static class Debug
    {
        public static bool isDebugBuild => true;
        public static void Log(object message) => EngineHost.Print(Str(message));
        public static void Log(object message, Object context) => Log(message);
        public static void LogWarning(object message) => EngineHost.Print("[warning] " + Str(message));
        public static void LogWarning(object message, Object context) => LogWarning(message);
        public static void LogError(object message) => EngineHost.Print("[error] " + Str(message));
        public static void LogError(object message, Object context) => LogError(message);
        public static void LogFormat(string format, params object[] args) => Log(string.Format(format, args));
        public static void LogWarningFormat(string format, params object[] args) => LogWarning(string.Format(format, args));
        public static void LogErrorFormat(string format, params object[] args) => LogError(string.Format(format, args));
        public static void LogException(Exception e) => LogError(e);
        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
        public static void DrawRay(Vector3 start, Vector3 dir) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
        public static void Break() { }
        static string Str(object m) => m == null ? "Null" : m is IFormattable f ? f.ToString(null, CultureInfo.InvariantCulture) : m.ToString();
    }

    // --- attributes and small enums ---
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)] public sealed class ContextMenu : Attribute { public ContextMenu(string itemName) { } }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        internal readonly Type[] types;
        public RequireComponent(Type t) { types = new[] { t }; }
        public RequireComponent(Type t, Type t2) { types = new[] { t, t2 }; }
        public RequireComponent(Type t, Type t2, Type t3) { types = new[] { t, t2, t3 }; }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
    public enum Space { World, Self }
    public enum PrimitiveType { Sphere, Capsule, Cylinder, Cube, Plane, Quad }

    /// <summary>No-op: there is no renderer to batch for.</summary>
    public static class StaticBatchingUtility
    {
        public static void Combine(GameObject staticBatchRoot) { }
        public static void Combine(GameObject[] gos, GameObject staticBatchRoot) { }
    }

    /// <summary>Stand-in for the Android host bridge: there is no Java side here. Objects can be made; Call/CallStatic do
    /// nothing; Get/GetStatic/Call&lt;T&gt;/CallStatic&lt;T&gt; return default(T) (null for objects).</summary>
    public class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className, params object[] args) { }
        public void Call(string methodName, params object[] args) { }
        public T Call<T>(string methodName, params object[] args) => default;
        public void CallStatic(string methodName, params object[] args) { }
        public T CallStatic<T>(string methodName, params object[] args) => default;
        public T Get<T>(string fieldName) => default;
        public T GetStatic<T>(string fieldName) => default;
        public void Set<T>(string fieldName, T value) { }
        public void SetStatic<T>(string fieldName, T value) { }
        public void Dispose() { }
    }
    public class AndroidJavaClass : AndroidJavaObject { public AndroidJavaClass(string className) : base(className) { } }
}

// The game only names these namespaces in `using` lines; one type each keeps the namespaces in the assembly.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Application.LoadLevel(sceneName);
    }
}
namespace UnityEngine.Events { public delegate void UnityAction(); }
namespace UnityEngine.Networking { public class UnityWebRequest { } }
