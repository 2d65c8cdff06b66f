// Stand-in for the Unity engine (not the engine): Resources (reads files under EngineHost.ResourcesPath), TextAsset,
// AssetBundle (keeps objects by name; bundle bytes cannot be read here, so a bundle built from bytes is empty),
// WWW (http(s) through HttpClient in a background task; file:// and plain paths read the file) and WWWForm.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] data;
        public TextAsset() : this(new byte[0]) { }
        public TextAsset(string text) : this(Encoding.UTF8.GetBytes(text ?? "")) { }
        internal TextAsset(byte[] data) { this.data = data; }
        public byte[] bytes => (byte[])data.Clone();
        public string text => Decode(data);
        public override string ToString() => text;
        internal static string Decode(byte[] b)
        {
            if (b == null) return null;
            int skip = b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF ? 3 : 0;
            return Encoding.UTF8.GetString(b, skip, b.Length - skip);
        }
    }

    /// <summary>Resources.Load reads "&lt;ResourcesPath&gt;/&lt;path&gt;.&lt;ext&gt;": .png/.jpg as Texture2D (or Sprite when asked),
    /// sound files as AudioClip (no samples; a .wav has its header's length), other files as TextAsset; of files sharing the name, the first of the asked type.
    /// Prefabs, materials, shaders and other engine assets cannot be read here and load as null; a load asking for such a
    /// type that finds nothing prints "[asset] path (type)". Loaded objects are cached, and missing ones printed once, until
    /// UnloadUnusedAssets.</summary>
    public static class Resources
    {
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        /// <summary>Host: the asset that Load(path) gives for an engine asset that cannot be read from a file (e.g. a
        /// prefab's template object, made by the host as the built game holds it).</summary>
        public static void Add(string path, Object asset) => assets[path.Replace('\\', '/').Trim('/')] = asset;
        static readonly string[] imageExt = { ".png", ".jpg", ".jpeg" }, soundExt = { ".mp3", ".wav", ".ogg", ".aif", ".aiff" };
        static readonly HashSet<string> missing = new HashSet<string>();
        static readonly Type[] fileTypes = { typeof(Texture2D), typeof(Sprite), typeof(AudioClip), typeof(TextAsset) };

        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
        public static Object Load(string path, Type type)
        {
            if (path != null && assets.TryGetValue(path.Replace('\\', '/').Trim('/'), out Object given) && (type ?? typeof(Object)).IsInstanceOfType(given)) return given;
            Object o = FindFiles(path).Select(f => FromFile(f, type ?? typeof(Object))).FirstOrDefault(x => x != null);
            if (o == null && type != null && type != typeof(Object) && !fileTypes.Any(t => type.IsAssignableFrom(t)) && missing.Add(path))
                EngineHost.Print("[asset] " + path + " (" + type.Name + ")");
            return o;
        }
        public static Object[] LoadAll(string path) => LoadAll(path, typeof(Object));
        public static T[] LoadAll<T>(string path) where T : Object => LoadAll(path, typeof(T)).Cast<T>().ToArray();
        public static Object[] LoadAll(string path, Type type)
        {
            string dir = Path.Combine(EngineHost.ResourcesPath, path ?? "");
            IEnumerable<string> files = Directory.Exists(dir) ? Directory.GetFiles(dir, "*", SearchOption.AllDirectories).OrderBy(f => f, StringComparer.Ordinal)
                                      : FindFiles(path).Take(1);
            return files.Where(f => !f.EndsWith(".meta")).Select(f => FromFile(f, type ?? typeof(Object))).Where(o => o != null).ToArray();
        }
        public static void UnloadAsset(Object asset) { foreach (var kv in cache.Where(kv => kv.Value == asset).ToArray()) cache.Remove(kv.Key); }
        public static AsyncOperation UnloadUnusedAssets() { cache.Clear(); missing.Clear(); return new AsyncOperation(); }
        /// <summary>A new run of the game (EngineHost.Reset): the host's assets are given again.</summary>
        internal static void Reset() { assets.Clear(); UnloadUnusedAssets(); }

        /// <summary>The files whose name without its last extension is the path's last part (exact case first).</summary>
        static IEnumerable<string> FindFiles(string path)
        {
            if (string.IsNullOrEmpty(path)) return new string[0];
            path = path.Replace('\\', '/').Trim('/');
            int slash = path.LastIndexOf('/');
            string dir = Path.Combine(EngineHost.ResourcesPath, slash < 0 ? "" : path.Substring(0, slash)), name = path.Substring(slash + 1);
            if (!Directory.Exists(dir)) return new string[0];
            string[] files = Directory.GetFiles(dir).Where(f => !f.EndsWith(".meta")).OrderBy(f => f, StringComparer.Ordinal).ToArray();
            return files.Where(f => Path.GetFileNameWithoutExtension(f) == name)
                .Concat(files.Where(f => Path.GetFileNameWithoutExtension(f) != name && string.Equals(Path.GetFileNameWithoutExtension(f), name, StringComparison.OrdinalIgnoreCase)));
        }

        static Object FromFile(string file, Type type)
        {
            string key = file + "|" + type.FullName;
            if (cache.TryGetValue(key, out Object hit) && hit != null) return hit;
            string ext = Path.GetExtension(file).ToLowerInvariant(), name = Path.GetFileNameWithoutExtension(file);
            Object o = null;
            if (imageExt.Contains(ext))
            {
                if (type.IsAssignableFrom(typeof(Texture2D)) || type == typeof(Sprite))
                {
                    var tex = new Texture2D(2, 2);
                    tex.LoadImage(File.ReadAllBytes(file));
                    tex.name = name;
                    o = tex;
                    if (type == typeof(Sprite)) { o = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f)); o.name = name; }
                }
            }
            else if (soundExt.Contains(ext)) { if (type.IsAssignableFrom(typeof(AudioClip))) o = Sound(file, ext, name); }
            else if (ext != ".prefab" && ext != ".mat" && ext != ".shader" && ext != ".guiskin" && ext != ".controller" && ext != ".anim"
                     && type.IsAssignableFrom(typeof(TextAsset)))
                o = new TextAsset(File.ReadAllBytes(file)) { name = name };
            if (o != null) cache[key] = o;
            return o;
        }

        /// <summary>A sound file as a clip without sample data: a .wav gets its length from its header, others length 0.</summary>
        static AudioClip Sound(string file, string ext, string name)
        {
            byte[] b = File.ReadAllBytes(file);
            int channels = 1, rate = 44100, frameBytes = 2, samples = 0;
            for (int p = 12; ext == ".wav" && p + 8 <= b.Length; p += 8 + (BitConverter.ToInt32(b, p + 4) + 1 & ~1))
            {
                string id = Encoding.ASCII.GetString(b, p, 4);
                if (id == "fmt ") { channels = BitConverter.ToInt16(b, p + 10); rate = BitConverter.ToInt32(b, p + 12); frameBytes = Math.Max(1, (int)BitConverter.ToInt16(b, p + 20)); }
                else if (id == "data") samples = BitConverter.ToInt32(b, p + 4) / frameBytes;
            }
            return AudioClip.Create(name, samples, channels, rate, false);
        }
    }

    /// <summary>Keeps named objects. Unity's bundle format cannot be read here: a bundle made from bytes is empty.</summary>
    public class AssetBundle : Object
    {
        readonly Dictionary<string, Object> objects = new Dictionary<string, Object>();
        public Object mainAsset { get; private set; }

        public static AssetBundleCreateRequest CreateFromMemory(byte[] binary) => new AssetBundleCreateRequest { bundle = CreateFromMemoryImmediate(binary) };
        public static AssetBundle CreateFromMemoryImmediate(byte[] binary) => binary == null ? null : new AssetBundle();
        public static AssetBundleCreateRequest LoadFromMemoryAsync(byte[] binary) => CreateFromMemory(binary);
        public static AssetBundle LoadFromMemory(byte[] binary) => CreateFromMemoryImmediate(binary);

        public bool Contains(string name) => objects.ContainsKey(name);
        public Object Load(string name) => LoadAsset(name, typeof(Object));
        public Object Load(string name, Type type) => LoadAsset(name, type);
        public Object LoadAsset(string name) => LoadAsset(name, typeof(Object));
        public T LoadAsset<T>(string name) where T : Object => LoadAsset(name, typeof(T)) as T;
        public Object LoadAsset(string name, Type type) => objects.TryGetValue(name, out Object o) && type.IsInstanceOfType(o) ? o : null;
        public Object[] LoadAll() => objects.Values.ToArray();
        public Object[] LoadAll(Type type) => objects.Values.Where(type.IsInstanceOfType).ToArray();
        public Object[] LoadAllAssets() => LoadAll();
        public string[] GetAllAssetNames() => objects.Keys.ToArray();
        public void Unload(bool unloadAllLoadedObjects)
        {
            if (unloadAllLoadedObjects) foreach (Object o in objects.Values) Object.DestroyNow(o);
            objects.Clear(); mainAsset = null; destroyed = true;
        }
    }
    public class AssetBundleCreateRequest : AsyncOperation
    {
        internal AssetBundle bundle;
        public AssetBundle assetBundle => bundle;
    }

    /// <summary>A download: http(s) URLs are fetched with HttpClient in a background task (isDone turns true when it
    /// ends); file:// URLs and plain paths are read at once. Yielding a WWW waits until it is done.</summary>
    public class WWW : CustomYieldInstruction, IDisposable
    {
        static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        readonly Task<byte[]> task;
        byte[] data;
        string err;
        AssetBundle bundle;

        public WWW(string url) : this(url, (byte[])null) { }
        public WWW(string url, WWWForm form) : this(url, form?.data) { }
        public WWW(string url, byte[] postData)
        {
            this.url = url;
            if (url != null && (url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase)))
            {
                task = Task.Run(async () =>
                {
                    HttpResponseMessage r = postData == null ? await http.GetAsync(url)
                        : await http.PostAsync(url, new ByteArrayContent(postData) { Headers = { { "Content-Type", "application/x-www-form-urlencoded" } } });
                    byte[] body = await r.Content.ReadAsByteArrayAsync();
                    if (!r.IsSuccessStatusCode) throw new HttpRequestException((int)r.StatusCode + " " + r.ReasonPhrase);
                    return body;
                });
                return;
            }
            try
            {
                string path = url == null ? null : url.StartsWith("file://", StringComparison.OrdinalIgnoreCase) ? new Uri(url).LocalPath : url;
                data = File.ReadAllBytes(path);
            }
            catch (Exception e) { err = e.Message; }
        }
        public static WWW LoadFromCacheOrDownload(string url, int version) => new WWW(url);
        public static WWW LoadFromCacheOrDownload(string url, int version, uint crc) => new WWW(url);

        public string url { get; }
        public bool isDone => task == null || task.IsCompleted;
        public float progress => isDone ? 1f : 0f;
        public override bool keepWaiting => !isDone;
        void Finish()
        {
            if (task == null || data != null || err != null) return;
            try { data = task.GetAwaiter().GetResult(); }
            catch (Exception e) { err = e.Message; }
        }
        public byte[] bytes { get { Finish(); return data ?? new byte[0]; } }
        public string text { get { Finish(); return data == null ? "" : TextAsset.Decode(data); } }
        public string error { get { Finish(); return err; } }
        public AssetBundle assetBundle { get { Finish(); return bundle ?? (bundle = data == null ? null : AssetBundle.CreateFromMemoryImmediate(data)); } }
        public AudioClip audioClip { get { Finish(); return data == null ? null : AudioClip.Create(Path.GetFileNameWithoutExtension(url), 0, 1, 44100, false); } }
        public void Dispose() { data = null; }
    }

    public class WWWForm
    {
        readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) => fields.Add(new KeyValuePair<string, string>(fieldName, value ?? ""));
        public void AddField(string fieldName, int i) => AddField(fieldName, i.ToString());
        public Dictionary<string, string> headers => new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } };
        public byte[] data => Encoding.UTF8.GetBytes(string.Join("&", fields.Select(f => Uri.EscapeDataString(f.Key) + "=" + Uri.EscapeDataString(f.Value))));
    }
}
