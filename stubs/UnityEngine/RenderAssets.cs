// Stand-in for the Unity engine (not the engine): Graphics and GL (draw nothing), Mesh, Material, Shader, Texture/Texture2D (pixels kept in memory, PNG encode), RenderTexture, Sprite, Font.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
namespace UnityEngine
{
    public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7, DXT1 = 10, DXT5 = 12, RGBA4444 = 13, BGRA32 = 14 }
    public enum RenderTextureFormat { ARGB32 = 0, Depth = 1, ARGBHalf = 2, RGB565 = 4, ARGB4444 = 5, Default = 7 }
    public enum RenderTextureReadWrite { Default = 0, Linear = 1, sRGB = 2 }
    public enum FilterMode { Point, Bilinear, Trilinear }
    public enum TextureWrapMode { Repeat, Clamp }

    public sealed class Graphics
    {
        public static void DrawMesh(Mesh mesh, Matrix4x4 matrix, Material material, int layer) { }
        public static void DrawMesh(Mesh mesh, Matrix4x4 matrix, Material material, int layer, Camera camera) { }
        public static void DrawMesh(Mesh mesh, Matrix4x4 matrix, Material material, int layer, Camera camera, int submeshIndex) { }
        public static void DrawMesh(Mesh mesh, Vector3 position, Quaternion rotation, Material material, int layer) { }
        public static void DrawMeshNow(Mesh mesh, Matrix4x4 matrix) { }
        public static void DrawMeshNow(Mesh mesh, Matrix4x4 matrix, int materialIndex) { }
        public static void DrawMeshNow(Mesh mesh, Vector3 position, Quaternion rotation) { }
        public static void DrawTexture(Rect screenRect, Texture texture) { }
        public static void DrawTexture(Rect screenRect, Texture texture, Material mat) { }
        public static void DrawTexture(Rect screenRect, Texture texture, Rect sourceRect, int leftBorder, int rightBorder, int topBorder, int bottomBorder, Material mat = null) { }
        public static void Blit(Texture source, RenderTexture dest) { }
        public static void Blit(Texture source, RenderTexture dest, Material mat, int pass = -1) { }
        public static void SetRenderTarget(RenderTexture rt) { RenderTexture.active = rt; }
    }

    public static class GL
    {
        public static void PushMatrix() { }
        public static void PopMatrix() { }
        public static void LoadPixelMatrix(float left, float right, float bottom, float top) { }
    }

    public class Mesh : Object
    {
        Vector3[] verts = new Vector3[0], norms = new Vector3[0];
        Vector2[] uvs = new Vector2[0], uvs2 = new Vector2[0];
        Color[] cols = new Color[0];
        List<int[]> subs = new List<int[]> { new int[0] };
        public Bounds bounds;
        static T[] Copy<T>(T[] a) { return a == null ? new T[0] : (T[])a.Clone(); }
        public Vector3[] vertices { get { return Copy(verts); } set { verts = Copy(value); RecalculateBounds(); } }
        public Vector3[] normals { get { return Copy(norms); } set { norms = Copy(value); } }
        public Vector2[] uv { get { return Copy(uvs); } set { uvs = Copy(value); } }
        public Vector2[] uv2 { get { return Copy(uvs2); } set { uvs2 = Copy(value); } }
        public Color[] colors { get { return Copy(cols); } set { cols = Copy(value); } }
        public int vertexCount { get { return verts.Length; } }
        public int[] triangles
        {
            get { List<int> all = new List<int>(); foreach (int[] t in subs) all.AddRange(t); return all.ToArray(); }
            set { subs = new List<int[]> { Copy(value) }; }
        }
        public int subMeshCount
        {
            get { return subs.Count; }
            set { subs = new List<int[]>(subs); while (subs.Count < value) subs.Add(new int[0]); if (value >= 0 && subs.Count > value) subs.RemoveRange(value, subs.Count - value); }
        }
        public int[] GetTriangles(int submesh) { return Copy(subs[submesh]); }
        public int[] GetIndices(int submesh) { return GetTriangles(submesh); }
        public void SetTriangles(int[] tris, int submesh) { if (submesh >= subs.Count) subMeshCount = submesh + 1; subs = new List<int[]>(subs); subs[submesh] = Copy(tris); }
        public void SetVertices(List<Vector3> v) { vertices = v.ToArray(); }
        public void SetUVs(int channel, List<Vector2> u) { if (channel == 0) uv = u.ToArray(); else uv2 = u.ToArray(); }
        public void SetColors(List<Color> c) { colors = c.ToArray(); }
        public void MarkDynamic() { }
        public void Optimize() { }
        public void UploadMeshData(bool markNoLongerReadable) { }
        public void Clear() { Clear(true); }
        public void Clear(bool keepVertexLayout) { verts = new Vector3[0]; norms = new Vector3[0]; uvs = new Vector2[0]; uvs2 = new Vector2[0]; cols = new Color[0]; subs = new List<int[]> { new int[0] }; bounds = RenderMath.Around(verts); }
        public void RecalculateBounds() { bounds = RenderMath.Around(verts); }
        public void RecalculateNormals()
        {
            Vector3[] n = new Vector3[verts.Length];
            int[] t = triangles;
            for (int i = 0; i + 2 < t.Length; i += 3)
            {
                Vector3 f = Vector3.Cross(verts[t[i + 1]] - verts[t[i]], verts[t[i + 2]] - verts[t[i]]);
                for (int k = 0; k < 3; k++) n[t[i + k]] += f;
            }
            for (int i = 0; i < n.Length; i++) n[i] = n[i].normalized;
            norms = n;
        }
    }

    public class Shader : Object
    {
        static readonly Dictionary<string, Shader> found = new Dictionary<string, Shader>();
        public static Shader Find(string name)
        {
            if (name == null) return null;
            Shader s;
            if (!found.TryGetValue(name, out s) || s == null) { s = new Shader(); s.name = name; found[name] = s; }
            return s;
        }
        public int renderQueue = 2000;
        public bool isSupported { get { return true; } }
        public static int PropertyToID(string name) { return name == null ? 0 : name.GetHashCode(); }
    }

    public class Material : Object
    {
        Dictionary<string, object> props = new Dictionary<string, object>();
        int owner;   // a copy made by Instantiate gets its own property table on its first write
        Dictionary<string, object> Props() { if (owner != GetInstanceID()) { props = new Dictionary<string, object>(props); owner = GetInstanceID(); } return props; }
        public Shader shader;
        int queue = -1;
        public Material(Shader shader) { this.shader = shader; name = shader != null ? shader.name : ""; }
        public Material(Material source) { CopyPropertiesFromMaterial(source); if (source != null) { shader = source.shader; name = source.name; queue = source.queue; } }
        public void CopyPropertiesFromMaterial(Material m) { if (m != null) foreach (var kv in m.props) Props()[kv.Key] = kv.Value; }
        T Get<T>(string key, T def) { object o; return props.TryGetValue(key, out o) && o is T ? (T)o : def; }
        public bool HasProperty(string key) { return props.ContainsKey(key); }
        public int renderQueue { get { return queue >= 0 ? queue : (shader != null ? shader.renderQueue : 2000); } set { queue = value; } }
        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
        public Vector2 mainTextureScale { get { return GetTextureScale("_MainTex"); } set { SetTextureScale("_MainTex", value); } }
        public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }
        public void SetFloat(string key, float v) { Props()[key] = v; }
        public float GetFloat(string key) { return Get(key, 0f); }
        public void SetInt(string key, int v) { Props()[key] = (float)v; }
        public int GetInt(string key) { return (int)Get(key, 0f); }
        public void SetColor(string key, Color v) { Props()[key] = v; }
        public Color GetColor(string key) { return Get(key, new Color(1f, 1f, 1f, 1f)); }
        public void SetVector(string key, Vector4 v) { Props()[key] = v; }
        public Vector4 GetVector(string key) { return Get(key, new Vector4(0f, 0f, 0f, 0f)); }
        public void SetTexture(string key, Texture t) { Props()[key] = t; }
        public Texture GetTexture(string key) { return Get<Texture>(key, null); }
        public void SetTextureScale(string key, Vector2 v) { Props()[key + "_ST.scale"] = v; }
        public Vector2 GetTextureScale(string key) { return Get(key + "_ST.scale", new Vector2(1f, 1f)); }
        public void SetTextureOffset(string key, Vector2 v) { Props()[key + "_ST.offset"] = v; }
        public Vector2 GetTextureOffset(string key) { return Get(key + "_ST.offset", new Vector2(0f, 0f)); }
        public bool SetPass(int pass) { return true; }
        public int passCount { get { return 1; } }
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
        public FilterMode filterMode = FilterMode.Bilinear;
        public TextureWrapMode wrapMode = TextureWrapMode.Repeat;
        public int anisoLevel = 1;
        public float mipMapBias;
        public Vector2 texelSize { get { return new Vector2(width > 0 ? 1f / width : 0f, height > 0 ? 1f / height : 0f); } }
    }

    public class Texture2D : Texture
    {
        Color[] px;
        int w, h;
        public TextureFormat format { get; private set; }
        public bool mipmap;
        public override int width { get { return w; } set { Resize(value, h); } }
        public override int height { get { return h; } set { Resize(w, value); } }
        public int mipmapCount { get { return mipmap ? 1 + (int)Math.Log(Math.Max(1, Math.Max(w, h)), 2) : 1; } }
        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
        public Texture2D(int width, int height, TextureFormat format, bool mipmap) { this.format = format; this.mipmap = mipmap; Resize(width, height); }
        public Texture2D(int width, int height, TextureFormat format, bool mipmap, bool linear) : this(width, height, format, mipmap) { }
        int owner;   // a copy made by Instantiate gets its own pixels on its first write
        public bool Resize(int width, int height) { w = Math.Max(0, width); h = Math.Max(0, height); px = new Color[w * h]; owner = GetInstanceID(); return true; }
        public bool Resize(int width, int height, TextureFormat format, bool hasMipMap) { this.format = format; mipmap = hasMipMap; return Resize(width, height); }
        int Wrap(int v, int n) { return wrapMode == TextureWrapMode.Clamp ? Math.Min(Math.Max(v, 0), n - 1) : ((v % n) + n) % n; }
        public Color GetPixel(int x, int y) { return w == 0 || h == 0 ? new Color(0f, 0f, 0f, 0f) : px[Wrap(y, h) * w + Wrap(x, w)]; }
        public Color GetPixelBilinear(float u, float v) { return GetPixel((int)Math.Floor(u * w), (int)Math.Floor(v * h)); }
        public void SetPixel(int x, int y, Color c)
        {
            if (owner != GetInstanceID()) { px = (Color[])px.Clone(); owner = GetInstanceID(); }
            if (x >= 0 && y >= 0 && x < w && y < h) px[y * w + x] = c;
        }
        public Color[] GetPixels() { return (Color[])px.Clone(); }
        public Color[] GetPixels(int miplevel) { return GetPixels(); }
        public Color[] GetPixels(int x, int y, int bw, int bh)
        {
            Color[] o = new Color[bw * bh];
            for (int j = 0; j < bh; j++) for (int i = 0; i < bw; i++) o[j * bw + i] = GetPixel(x + i, y + j);
            return o;
        }
        public void SetPixels(Color[] colors) { SetPixels(0, 0, w, h, colors); }
        public void SetPixels(Color[] colors, int miplevel) { SetPixels(colors); }
        public void SetPixels(int x, int y, int bw, int bh, Color[] colors)
        {
            if (colors == null || colors.Length < bw * bh) throw new ArgumentException("Array size must be at least width*height");
            for (int j = 0; j < bh; j++) for (int i = 0; i < bw; i++) SetPixel(x + i, y + j, colors[j * bw + i]);
        }
        public Color32[] GetPixels32() { Color32[] o = new Color32[px.Length]; for (int i = 0; i < px.Length; i++) o[i] = px[i]; return o; }
        public void SetPixels32(Color32[] colors) { for (int i = 0; i < px.Length && i < colors.Length; i++) SetPixel(i % w, i / w, colors[i]); }
        public void Apply() { }
        public void Apply(bool updateMipmaps) { }
        public void Apply(bool updateMipmaps, bool makeNoLongerReadable) { }
        // Nothing is ever drawn, so the screen (or the active render texture) holds transparent black.
        public void ReadPixels(Rect source, int destX, int destY) { ReadPixels(source, destX, destY, false); }
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps)
        {
            for (int j = 0; j < (int)source.height; j++) for (int i = 0; i < (int)source.width; i++) SetPixel(destX + i, destY + j, new Color(0f, 0f, 0f, 0f));
        }
        static byte B(float f) { return (byte)Math.Round(Math.Min(1f, Math.Max(0f, f)) * 255f); }
        static uint[] crcTable;
        static uint Crc(byte[] b, int off, int len)
        {
            if (crcTable == null) { crcTable = new uint[256]; for (uint n = 0; n < 256; n++) { uint c = n; for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1; crcTable[n] = c; } }
            uint r = 0xFFFFFFFFu; for (int i = off; i < off + len; i++) r = crcTable[(r ^ b[i]) & 0xFF] ^ (r >> 8);
            return r ^ 0xFFFFFFFFu;
        }
        static void Chunk(BinaryWriter o, string type, byte[] data)
        {
            byte[] all = new byte[4 + data.Length];
            for (int i = 0; i < 4; i++) all[i] = (byte)type[i];
            Array.Copy(data, 0, all, 4, data.Length);
            WriteBE(o, (uint)data.Length); o.Write(all); WriteBE(o, Crc(all, 0, all.Length));
        }
        static void WriteBE(BinaryWriter o, uint v) { o.Write((byte)(v >> 24)); o.Write((byte)(v >> 16)); o.Write((byte)(v >> 8)); o.Write((byte)v); }
        // 8-bit RGBA PNG; rows are stored top first, the texture keeps y = 0 at the bottom.
        public byte[] EncodeToPNG()
        {
            MemoryStream raw = new MemoryStream();
            using (ZLibStream z = new ZLibStream(raw, CompressionLevel.Optimal, true))
                for (int y = h - 1; y >= 0; y--)
                {
                    z.WriteByte(0);
                    for (int x = 0; x < w; x++) { Color c = px[y * w + x]; z.WriteByte(B(c.r)); z.WriteByte(B(c.g)); z.WriteByte(B(c.b)); z.WriteByte(B(c.a)); }
                }
            MemoryStream ms = new MemoryStream();
            BinaryWriter o = new BinaryWriter(ms);
            o.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            MemoryStream hdr = new MemoryStream(); BinaryWriter hw = new BinaryWriter(hdr);
            WriteBE(hw, (uint)w); WriteBE(hw, (uint)h); hw.Write(new byte[] { 8, 6, 0, 0, 0 });
            Chunk(o, "IHDR", hdr.ToArray()); Chunk(o, "IDAT", raw.ToArray()); Chunk(o, "IEND", new byte[0]);
            return ms.ToArray();
        }
        // Reads the size from a PNG or JPEG header.
        public static bool ImageSize(byte[] d, out int width, out int height)
        {
            width = height = 0;
            if (d == null) return false;
            if (d.Length >= 24 && d[0] == 137 && d[1] == 80 && d[2] == 78 && d[3] == 71)
            {
                width = (d[16] << 24) | (d[17] << 16) | (d[18] << 8) | d[19];
                height = (d[20] << 24) | (d[21] << 16) | (d[22] << 8) | d[23];
                return true;
            }
            if (d.Length > 4 && d[0] == 0xFF && d[1] == 0xD8)
                for (int i = 2; i + 9 < d.Length;)
                {
                    if (d[i] != 0xFF) { i++; continue; }
                    int m = d[i + 1];
                    if (m >= 0xC0 && m <= 0xCF && m != 0xC4 && m != 0xC8 && m != 0xCC)
                    { height = (d[i + 5] << 8) | d[i + 6]; width = (d[i + 7] << 8) | d[i + 8]; return true; }
                    i += 2 + ((d[i + 2] << 8) | d[i + 3]);
                }
            return false;
        }
        public bool LoadImage(byte[] data) { return LoadImage(data, false); }
        // PNG pixels are decoded (non-interlaced); a JPEG only gives its size.
        public bool LoadImage(byte[] data, bool markNonReadable)
        {
            int lw, lh;
            if (!ImageSize(data, out lw, out lh)) { Resize(8, 8); return false; }
            format = TextureFormat.ARGB32;
            Resize(lw, lh);
            if (data[0] == 137) try { DecodePng(data); } catch (Exception) { }
            return true;
        }
        void DecodePng(byte[] d)
        {
            int depth = d[24], type = d[25], interlace = d[28];
            byte[] plte = new byte[0], trns = new byte[0];
            MemoryStream idat = new MemoryStream();
            for (int i = 8; i + 8 <= d.Length;)
            {
                int len = (d[i] << 24) | (d[i + 1] << 16) | (d[i + 2] << 8) | d[i + 3];
                string t = System.Text.Encoding.ASCII.GetString(d, i + 4, 4);
                byte[] body = new byte[len]; Array.Copy(d, i + 8, body, 0, len);
                if (t == "PLTE") plte = body; else if (t == "tRNS") trns = body; else if (t == "IDAT") idat.Write(body, 0, len); else if (t == "IEND") break;
                i += 12 + len;
            }
            if (interlace != 0) return;
            int ch = type == 2 ? 3 : type == 4 ? 2 : type == 6 ? 4 : 1, bpp = ch * depth, stride = (w * bpp + 7) / 8, step = Math.Max(1, bpp / 8);
            MemoryStream raw = new MemoryStream();
            idat.Position = 0;
            using (ZLibStream z = new ZLibStream(idat, CompressionMode.Decompress)) z.CopyTo(raw);
            byte[] r = raw.ToArray(), prev = new byte[stride], row = new byte[stride];
            int max = (1 << Math.Min(depth, 8)) - 1;
            for (int y = 0; y < h; y++)
            {
                int f = r[y * (stride + 1)];
                Array.Copy(r, y * (stride + 1) + 1, row, 0, stride);
                for (int i = 0; i < stride; i++)
                {
                    int a = i >= step ? row[i - step] : 0, b = prev[i], c = i >= step ? prev[i - step] : 0;
                    int p = a + b - c, pa = Math.Abs(p - a), pb = Math.Abs(p - b), pc = Math.Abs(p - c);
                    int add = f == 1 ? a : f == 2 ? b : f == 3 ? (a + b) / 2 : f == 4 ? (pa <= pb && pa <= pc ? a : pb <= pc ? b : c) : 0;
                    row[i] = (byte)(row[i] + add);
                }
                for (int x = 0; x < w; x++)
                {
                    int[] v = new int[ch];
                    for (int k = 0; k < ch; k++)
                    {
                        int bit = (x * ch + k) * depth;
                        v[k] = depth == 16 ? row[bit / 8] : depth == 8 ? row[bit / 8] : (row[bit / 8] >> (8 - depth - bit % 8)) & max;
                    }
                    Color col;
                    if (type == 3) { int n = v[0]; col = 3 * n + 2 < plte.Length ? new Color32(plte[3 * n], plte[3 * n + 1], plte[3 * n + 2], n < trns.Length ? trns[n] : (byte)255) : new Color32(0, 0, 0, 255); }
                    else if (ch <= 2) { float g = (float)v[0] / max; col = new Color(g, g, g, ch == 2 ? v[1] / 255f : 1f); }
                    else col = new Color(v[0] / 255f, v[1] / 255f, v[2] / 255f, ch == 4 ? v[3] / 255f : 1f);
                    px[(h - 1 - y) * w + x] = col;
                }
                byte[] t2 = prev; prev = row; row = t2;
            }
        }
        public void LoadRawTextureData(byte[] data) { }
    }

    public class RenderTexture : Texture
    {
        public static RenderTexture active;
        public int depth;
        public RenderTextureFormat format;
        public bool useMipMap, isPowerOfTwo;
        bool created;
        public RenderTexture(int width, int height, int depth) : this(width, height, depth, RenderTextureFormat.Default, RenderTextureReadWrite.Default) { }
        public RenderTexture(int width, int height, int depth, RenderTextureFormat format) : this(width, height, depth, format, RenderTextureReadWrite.Default) { }
        public RenderTexture(int width, int height, int depth, RenderTextureFormat format, RenderTextureReadWrite readWrite) { this.width = width; this.height = height; this.depth = depth; this.format = format; }
        public bool Create() { created = true; return true; }
        public bool IsCreated() { return created; }
        public void Release() { created = false; }
        public void DiscardContents() { }
        public static RenderTexture GetTemporary(int width, int height, int depthBuffer = 0) { return new RenderTexture(width, height, depthBuffer); }
        public static void ReleaseTemporary(RenderTexture temp) { }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Rect textureRect { get { return rect; } }
        public Vector2 textureRectOffset { get { return new Vector2(0f, 0f); } }
        public Vector2 pivot { get; private set; }              // in pixels from the rect's bottom-left corner
        public float pixelsPerUnit { get; private set; }
        public Vector4 border { get; private set; }
        public Bounds bounds
        {
            get
            {
                float ppu = pixelsPerUnit > 0f ? pixelsPerUnit : 100f;
                Vector3 size = new Vector3(rect.width / ppu, rect.height / ppu, 0f);
                return new Bounds(new Vector3((rect.width * 0.5f - pivot.x) / ppu, (rect.height * 0.5f - pivot.y) / ppu, 0f), size);
            }
        }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return Create(texture, rect, pivot, 100f); }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            Sprite s = new Sprite();
            s.texture = texture; s.rect = rect; s.pixelsPerUnit = pixelsPerUnit;
            s.pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height);
            s.name = texture != null ? texture.name : "";
            return s;
        }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit, uint extrude, SpriteMeshType meshType, Vector4 border)
        { Sprite s = Create(texture, rect, pivot, pixelsPerUnit); s.border = border; return s; }
    }
    public enum SpriteMeshType { FullRect, Tight }

    public class Font : Object
    {
        public Material material;
        public string[] fontNames = new string[0];
        public int fontSize = 16, lineHeight = 18;
        public bool dynamic = true;
        public Font() { }
        public Font(string name) { this.name = name; }
        public static Font CreateDynamicFontFromOSFont(string fontname, int size) { Font f = new Font(fontname); f.fontSize = size; return f; }
        public bool HasCharacter(char c) { return true; }
        public void RequestCharactersInTexture(string characters, int size = 0, FontStyle style = FontStyle.Normal) { }
    }
}
