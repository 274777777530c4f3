// Stand-in for the Unity engine's rendering classes (Texture, Texture2D, RenderTexture, Sprite, Shader,
// Material, Mesh, Renderer and its kinds, Light, Graphics, RenderSettings, ScreenCapture; the Standard Assets' PostEffectsBase). They hold the
// values the code sets and reads (pixels, material properties, mesh data); nothing is drawn.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.Rendering;

namespace UnityEngine
{
    public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7, R16 = 9, DXT1 = 10, DXT5 = 12, RGBA4444 = 13, BGRA32 = 14, RHalf = 15, RGHalf = 16, RGBAHalf = 17, RFloat = 18, RGFloat = 19, RGBAFloat = 20, YUY2 = 21, PVRTC_RGB2 = 30, PVRTC_RGBA2 = 31, PVRTC_RGB4 = 32, PVRTC_RGBA4 = 33, ETC_RGB4 = 34, ATC_RGB4 = 35, ATC_RGBA8 = 36, ETC2_RGB = 45, ETC2_RGBA8 = 47, ASTC_4x4 = 48 }
    public enum RenderTextureFormat { ARGB32 = 0, Depth = 1, ARGBHalf = 2, Shadowmap = 3, RGB565 = 4, ARGB4444 = 5, ARGB1555 = 6, Default = 7, ARGB2101010 = 8, DefaultHDR = 9, ARGBFloat = 11, RGFloat = 12, RGHalf = 13, RFloat = 14, RHalf = 15, R8 = 16 }
    public enum RenderTextureReadWrite { Default, Linear, sRGB }
    public enum FilterMode { Point, Bilinear, Trilinear }
    public enum TextureWrapMode { Repeat, Clamp, Mirror, MirrorOnce }
    public enum MeshTopology { Triangles = 0, Quads = 2, Lines = 3, LineStrip = 4, Points = 5 }
    public enum LightType { Spot, Directional, Point, Area, Rectangle = 3, Disc = 4 }
    public enum LightShadows { None, Hard, Soft }
    public enum SpriteMeshType { FullRect, Tight }
    public enum SpriteDrawMode { Simple, Sliced, Tiled }
    public enum FogMode { Linear = 1, Exponential, ExponentialSquared }

    public class Texture : Object
    {
        protected int mWidth, mHeight;
        public virtual int width { get { return mWidth; } set { mWidth = value; } }
        public virtual int height { get { return mHeight; } set { mHeight = value; } }
        public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
        public TextureWrapMode wrapMode { get; set; }
        /// <summary>
        /// Both axes read and write the single wrapMode, so setting V also changes U, while Unity
        /// keeps the two apart.
        /// </summary>
        public TextureWrapMode wrapModeU { get { return wrapMode; } set { wrapMode = value; } }
        public TextureWrapMode wrapModeV { get { return wrapMode; } set { wrapMode = value; } }
        public int anisoLevel { get; set; } = 1;
        public float mipMapBias { get; set; }
        /// <summary>
        /// Always 1 here, and GetNativeTexturePtr gives IntPtr.Zero, while Unity reports the real
        /// mip count and a native GPU handle.
        /// </summary>
        public int mipmapCount { get { return 1; } }
        public Vector2 texelSize { get { return new Vector2(mWidth > 0 ? 1f / mWidth : 0f, mHeight > 0 ? 1f / mHeight : 0f); } }
        public IntPtr GetNativeTexturePtr() { return IntPtr.Zero; }
    }

    /// <summary>A texture holding its pixels in memory; LoadImage reads the size of a PNG or JPEG and
    /// keeps the bytes (the image is not decoded: pixels stay blank).</summary>
    public class Texture2D : Texture
    {
        private Color32[] mPixels;
        private byte[] mEncoded;
        public TextureFormat format { get; private set; }
        public bool alphaIsTransparency { get; set; }
        public bool isReadable { get { return true; } }

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
        public Texture2D(int width, int height, TextureFormat format, bool mipChain) { Resize(width, height); this.format = format; }
        public Texture2D(int width, int height, TextureFormat format, bool mipChain, bool linear) : this(width, height, format, mipChain) { }

        /// <summary>
        /// Builds a new 4x4 texture on every read, as blackTexture does, while Unity hands back one
        /// shared built-in texture each time.
        /// </summary>
        public static Texture2D whiteTexture { get { var t = new Texture2D(4, 4); t.SetPixels(Enumerable.Repeat(Color.white, 16).ToArray()); return t; } }
        public static Texture2D blackTexture { get { var t = new Texture2D(4, 4); t.SetPixels(Enumerable.Repeat(Color.black, 16).ToArray()); return t; } }

        public bool Resize(int width, int height)
        {
            mWidth = Math.Max(0, width); mHeight = Math.Max(0, height);
            mPixels = new Color32[mWidth * mHeight];
            return true;
        }
        public bool Resize(int width, int height, TextureFormat format, bool hasMipMap) { this.format = format; return Resize(width, height); }
        public void Reinitialize(int width, int height) { Resize(width, height); }

        public Color GetPixel(int x, int y)
        {
            if (mWidth == 0 || mHeight == 0) return Color.clear;
            // Out-of-range coordinates are always clamped here, whatever wrapMode says, while
            // Unity repeats them when the wrap mode is Repeat.
            x = Mathf.Clamp(x, 0, mWidth - 1); y = Mathf.Clamp(y, 0, mHeight - 1);
            return mPixels[y * mWidth + x];
        }
        /// <summary>
        /// Picks the nearest pixel with no blending, while Unity interpolates between neighbouring
        /// pixels; for example, u = 0.5 on a 4-wide texture reads column 2 only.
        /// </summary>
        public Color GetPixelBilinear(float u, float v) { return GetPixel(Mathf.FloorToInt(u * mWidth), Mathf.FloorToInt(v * mHeight)); }
        public void SetPixel(int x, int y, Color color) { if (x >= 0 && y >= 0 && x < mWidth && y < mHeight) mPixels[y * mWidth + x] = color; }
        public Color[] GetPixels() { return mPixels.Select(c => (Color)c).ToArray(); }
        public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
        {
            var r = new Color[blockWidth * blockHeight];
            for (int j = 0; j < blockHeight; j++) for (int i = 0; i < blockWidth; i++) r[j * blockWidth + i] = GetPixel(x + i, y + j);
            return r;
        }
        public Color32[] GetPixels32() { return (Color32[])mPixels.Clone(); }
        public void SetPixels(Color[] colors) { for (int i = 0; i < Math.Min(colors.Length, mPixels.Length); i++) mPixels[i] = colors[i]; }
        public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors)
        {
            for (int j = 0; j < blockHeight; j++) for (int i = 0; i < blockWidth; i++) SetPixel(x + i, y + j, colors[j * blockWidth + i]);
        }
        public void SetPixels32(Color32[] colors) { Array.Copy(colors, mPixels, Math.Min(colors.Length, mPixels.Length)); }
        /// <summary>
        /// Apply, Compress and makeNoLongerReadable do nothing, so isReadable stays true, while in
        /// Unity Apply uploads the pixels and makeNoLongerReadable frees the CPU copy.
        /// </summary>
        public void Apply() { }
        public void Apply(bool updateMipmaps) { }
        public void Apply(bool updateMipmaps, bool makeNoLongerReadable) { }
        public void Compress(bool highQuality) { }
        /// <summary>
        /// Leaves the pixels as they are, while Unity copies them from the active render target.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY) { }
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps) { }
        /// <summary>Lays the textures out left to right in rows (no bin packing) and returns each one's
        /// rect in 0..1 atlas coordinates; the atlas pixels are copied.</summary>
        public Rect[] PackTextures(Texture2D[] textures, int padding) { return PackTextures(textures, padding, 2048, false); }
        public Rect[] PackTextures(Texture2D[] textures, int padding, int maximumAtlasSize) { return PackTextures(textures, padding, maximumAtlasSize, false); }
        public Rect[] PackTextures(Texture2D[] textures, int padding, int maximumAtlasSize, bool makeNoLongerReadable)
        {
            var places = new List<RectInt4>();
            int x = 0, y = 0, rowH = 0, w = 0;
            foreach (var t in textures)
            {
                // maximumAtlasSize only starts a new row, so the atlas can grow past it, while
                // Unity shrinks the textures to fit; a texture wider than the limit still gets
                // placed at x = 0.
                if (x > 0 && x + t.width > maximumAtlasSize) { x = 0; y += rowH + padding; rowH = 0; }
                places.Add(new RectInt4(x, y, t.width, t.height));
                x += t.width + padding; rowH = Math.Max(rowH, t.height); w = Math.Max(w, x);
            }
            int h = y + rowH;
            Resize(Math.Max(1, w), Math.Max(1, h));
            for (int i = 0; i < textures.Length; i++) SetPixels(places[i].X, places[i].Y, places[i].W, places[i].H, textures[i].GetPixels());
            return places.Select(p => new Rect((float)p.X / mWidth, (float)p.Y / mHeight, (float)p.W / mWidth, (float)p.H / mHeight)).ToArray();
        }
        private struct RectInt4 { public int X, Y, W, H; public RectInt4(int x, int y, int w, int h) { X = x; Y = y; W = w; H = h; } }
        /// <summary>
        /// Always four bytes per pixel in r, g, b, a order, whatever format says, while Unity lays
        /// the data out in the texture's own format.
        /// </summary>
        public byte[] GetRawTextureData() { return mPixels.SelectMany(c => new[] { c.r, c.g, c.b, c.a }).ToArray(); }
        public void LoadRawTextureData(byte[] data)
        {
            for (int i = 0; i + 3 < data.Length && i / 4 < mPixels.Length; i += 4) mPixels[i / 4] = new Color32(data[i], data[i + 1], data[i + 2], data[i + 3]);
        }

        /// <summary>Takes the size from a PNG or JPEG header; false when the bytes are neither.</summary>
        public bool LoadImage(byte[] data) { return LoadImage(data, false); }
        public bool LoadImage(byte[] data, bool markNonReadable)
        {
            if (data == null || data.Length < 24) return false;
            if (data[0] == 0x89 && data[1] == 0x50 && data[2] == 0x4E && data[3] == 0x47)
            {
                int w = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
                int h = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
                Resize(w, h); mEncoded = data; return true;
            }
            if (data[0] == 0xFF && data[1] == 0xD8)
            {
                for (int i = 2; i + 9 < data.Length;)
                {
                    if (data[i] != 0xFF) { i++; continue; }
                    byte marker = data[i + 1];
                    int len = data[i + 2] << 8 | data[i + 3];
                    if (marker >= 0xC0 && marker <= 0xC3)
                    {
                        Resize(data[i + 7] << 8 | data[i + 8], data[i + 5] << 8 | data[i + 6]);
                        mEncoded = data; return true;
                    }
                    i += 2 + len;
                }
            }
            return false;
        }
        /// <summary>The loaded file's bytes when the pixels were not changed since, else a PNG of the pixels
        /// is not made (no encoder here): an empty array.</summary>
        public byte[] EncodeToPNG() { return mEncoded ?? new byte[0]; }
        public byte[] EncodeToJPG() { return mEncoded ?? new byte[0]; }
        public byte[] EncodeToJPG(int quality) { return EncodeToJPG(); }
    }

    public class RenderTexture : Texture
    {
        public static RenderTexture active { get; set; }
        public int depth { get; set; }
        public RenderTextureFormat format { get; set; }
        public bool useMipMap { get; set; }
        public int antiAliasing { get; set; } = 1;
        public bool isCreated { get; private set; }
        public RenderTexture(int width, int height, int depth) : this(width, height, depth, RenderTextureFormat.Default) { }
        public RenderTexture(int width, int height, int depth, RenderTextureFormat format) { mWidth = width; mHeight = height; this.depth = depth; this.format = format; }
        public RenderTexture(int width, int height, int depth, RenderTextureFormat format, RenderTextureReadWrite readWrite) : this(width, height, depth, format) { }
        public bool Create() { isCreated = true; return true; }
        public void Release() { isCreated = false; }
        public bool IsCreated() { return isCreated; }
        public void DiscardContents() { }
        public RenderBuffer colorBuffer { get { return new RenderBuffer(); } }
        public RenderBuffer depthBuffer { get { return new RenderBuffer(); } }
        /// <summary>
        /// Each call makes a new texture and the readWrite argument is ignored, while Unity reuses
        /// a matching texture from its pool.
        /// </summary>
        public static RenderTexture GetTemporary(int width, int height) { return new RenderTexture(width, height, 0); }
        public static RenderTexture GetTemporary(int width, int height, int depthBuffer) { return new RenderTexture(width, height, depthBuffer); }
        public static RenderTexture GetTemporary(int width, int height, int depthBuffer, RenderTextureFormat format) { return new RenderTexture(width, height, depthBuffer, format); }
        public static RenderTexture GetTemporary(int width, int height, int depthBuffer, RenderTextureFormat format, RenderTextureReadWrite readWrite) { return new RenderTexture(width, height, depthBuffer, format); }
        public static RenderTexture GetTemporary(int width, int height, int depthBuffer, RenderTextureFormat format, RenderTextureReadWrite readWrite, int antiAliasing) { return new RenderTexture(width, height, depthBuffer, format) { antiAliasing = antiAliasing }; }
        public static void ReleaseTemporary(RenderTexture temp) { temp?.Release(); }
    }

    public struct RenderBuffer { public IntPtr GetNativeRenderBufferPtr() { return IntPtr.Zero; } }

    public sealed class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Rect textureRect { get { return rect; } }
        public Vector2 pivot { get; private set; }
        public float pixelsPerUnit { get; private set; } = 100f;
        public Vector4 border { get; private set; }
        /// <summary>
        /// Centred on the origin whatever the pivot is, while Unity offsets the bounds by the
        /// pivot; a 200x100 rect at 100 pixels per unit gives a 2x1 box.
        /// </summary>
        public Bounds bounds { get { return new Bounds(Vector3.zero, new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0f)); } }
        /// <summary>
        /// uv and vertices always cover a full 0..1 quad, ignoring where the rect lies in the
        /// texture, while Unity's follow the sprite's region and mesh.
        /// </summary>
        public Vector2[] uv { get { return new[] { new Vector2(0, 1), new Vector2(1, 1), new Vector2(1, 0), new Vector2(0, 0) }; } }
        public Vector2[] vertices { get { var b = bounds; return new[] { (Vector2)b.min, new Vector2(b.max.x, b.min.y), (Vector2)b.max, new Vector2(b.min.x, b.max.y) }; } }
        public ushort[] triangles { get { return new ushort[] { 0, 1, 2, 2, 3, 0 }; } }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return Create(texture, rect, pivot, 100f, 0, SpriteMeshType.Tight, Vector4.zero); }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) { return Create(texture, rect, pivot, pixelsPerUnit, 0, SpriteMeshType.Tight, Vector4.zero); }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit, uint extrude) { return Create(texture, rect, pivot, pixelsPerUnit, extrude, SpriteMeshType.Tight, Vector4.zero); }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit, uint extrude, SpriteMeshType meshType) { return Create(texture, rect, pivot, pixelsPerUnit, extrude, meshType, Vector4.zero); }
        /// <summary>
        /// extrude and meshType are ignored here, while Unity builds a tight mesh when asked.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit, uint extrude, SpriteMeshType meshType, Vector4 border)
        {
            if (texture == null) return null;
            return new Sprite { texture = texture, rect = rect, pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height), pixelsPerUnit = pixelsPerUnit, border = border, name = texture.name };
        }
    }

    public sealed class Shader : Object
    {
        private static readonly Dictionary<string, Shader> sShaders = new Dictionary<string, Shader>();
        private static readonly Dictionary<string, int> sIds = new Dictionary<string, int>();
        internal static readonly Dictionary<string, object> sGlobals = new Dictionary<string, object>();
        public static int globalMaximumLOD { get; set; } = int.MaxValue;
        public int maximumLOD { get; set; } = 200;
        public bool isSupported { get { return true; } }
        public int renderQueue { get; set; } = 2000;

        /// <summary>Every name finds a shader (nothing is compiled here); the same name the same object.</summary>
        public static Shader Find(string name)
        {
            // Unity returns null for a name it has no shader for, but this lookup never does for a
            // non-null name.
            if (name == null) return null;
            lock (sShaders)
            {
                if (!sShaders.TryGetValue(name, out var s) || !s) sShaders[name] = s = new Shader { name = name };
                return s;
            }
        }
        public static int PropertyToID(string name)
        {
            lock (sIds) { if (!sIds.TryGetValue(name, out int id)) sIds[name] = id = sIds.Count + 1; return id; }
        }
        internal static string NameOfID(int id) { lock (sIds) return sIds.FirstOrDefault(p => p.Value == id).Key ?? "#" + id; }
        public static void SetGlobalFloat(string name, float value) { sGlobals[name] = value; }
        public static void SetGlobalFloat(int id, float value) { sGlobals[NameOfID(id)] = value; }
        public static void SetGlobalInt(string name, int value) { sGlobals[name] = (float)value; }
        public static void SetGlobalColor(string name, Color value) { sGlobals[name] = value; }
        public static void SetGlobalColor(int id, Color value) { sGlobals[NameOfID(id)] = value; }
        public static void SetGlobalVector(string name, Vector4 value) { sGlobals[name] = value; }
        public static void SetGlobalVector(int id, Vector4 value) { sGlobals[NameOfID(id)] = value; }
        public static void SetGlobalTexture(string name, Texture value) { sGlobals[name] = value; }
        public static void SetGlobalMatrix(string name, Matrix4x4 value) { sGlobals[name] = value; }
        public static float GetGlobalFloat(string name) { return sGlobals.TryGetValue(name, out var v) && v is float f ? f : 0f; }
        public static Color GetGlobalColor(string name) { return sGlobals.TryGetValue(name, out var v) && v is Color c ? c : Color.clear; }
        public static Vector4 GetGlobalVector(string name) { return sGlobals.TryGetValue(name, out var v) && v is Vector4 c ? c : Vector4.zero; }
        public static void EnableKeyword(string keyword) { sGlobals["keyword:" + keyword] = true; }
        public static void DisableKeyword(string keyword) { sGlobals.Remove("keyword:" + keyword); }
        public static bool IsKeywordEnabled(string keyword) { return sGlobals.ContainsKey("keyword:" + keyword); }
        public static void WarmupAllShaders() { }
    }

    /// <summary>A material: a shader and a bag of named properties.</summary>
    public class Material : Object
    {
        private Dictionary<string, object> mProps = new Dictionary<string, object>();
        private HashSet<string> mKeywords = new HashSet<string>();
        public Shader shader { get; set; }
        public int renderQueue { get; set; } = -1;
        public int passCount { get { return 1; } }
        public Material(Shader shader) { this.shader = shader; name = shader != null ? shader.name : ""; }
        public Material(Material source)
        {
            shader = source.shader; name = source.name; renderQueue = source.renderQueue;
            mProps = new Dictionary<string, object>(source.mProps); mKeywords = new HashSet<string>(source.mKeywords);
        }
        /// <summary>
        /// The contents string is ignored and the shader is always the one Shader.Find gives for
        /// "Custom", while Unity compiled the given shader source.
        /// </summary>
        [Obsolete] public Material(string contents) { shader = Shader.Find("Custom"); }
        internal override Object CloneObject() { var m = new Material(this); return m; }
        public void CopyPropertiesFromMaterial(Material mat) { mProps = new Dictionary<string, object>(mat.mProps); mKeywords = new HashSet<string>(mat.mKeywords); }

        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
        public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }
        public Vector2 mainTextureScale { get { return GetTextureScale("_MainTex"); } set { SetTextureScale("_MainTex", value); } }
        public string[] shaderKeywords { get { return mKeywords.ToArray(); } set { mKeywords = new HashSet<string>(value ?? new string[0]); } }

        private T Get<T>(string n, T fallback) { return mProps.TryGetValue(n, out var v) && v is T t ? t : fallback; }
        /// <summary>
        /// _Color and _MainTex always count as present, as does any name once set, while Unity
        /// answers from the properties the shader declares.
        /// </summary>
        public bool HasProperty(string n) { return mProps.ContainsKey(n) || n == "_Color" || n == "_MainTex"; }
        public bool HasProperty(int id) { return HasProperty(Shader.NameOfID(id)); }
        public void SetFloat(string n, float value) { mProps[n] = value; }
        public void SetFloat(int id, float value) { SetFloat(Shader.NameOfID(id), value); }
        public float GetFloat(string n) { return Get(n, 0f); }
        public float GetFloat(int id) { return GetFloat(Shader.NameOfID(id)); }
        public void SetInt(string n, int value) { mProps[n] = (float)value; }
        public void SetInt(int id, int value) { SetInt(Shader.NameOfID(id), value); }
        public int GetInt(string n) { return (int)Get(n, 0f); }
        public int GetInt(int id) { return GetInt(Shader.NameOfID(id)); }
        public void SetColor(string n, Color value) { mProps[n] = value; }
        public void SetColor(int id, Color value) { SetColor(Shader.NameOfID(id), value); }
        public Color GetColor(string n) { return Get(n, n == "_Color" ? Color.white : Color.clear); }
        public Color GetColor(int id) { return GetColor(Shader.NameOfID(id)); }
        public void SetVector(string n, Vector4 value) { mProps[n] = value; }
        public void SetVector(int id, Vector4 value) { SetVector(Shader.NameOfID(id), value); }
        public Vector4 GetVector(string n) { return Get(n, Vector4.zero); }
        public Vector4 GetVector(int id) { return GetVector(Shader.NameOfID(id)); }
        public void SetMatrix(string n, Matrix4x4 value) { mProps[n] = value; }
        public Matrix4x4 GetMatrix(string n) { return Get(n, Matrix4x4.identity); }
        public void SetTexture(string n, Texture value) { mProps[n] = value; }
        public void SetTexture(int id, Texture value) { SetTexture(Shader.NameOfID(id), value); }
        public Texture GetTexture(string n) { return Get<Texture>(n, null); }
        public Texture GetTexture(int id) { return GetTexture(Shader.NameOfID(id)); }
        public void SetTextureOffset(string n, Vector2 value) { mProps[n + "_ST_offset"] = value; }
        public Vector2 GetTextureOffset(string n) { return Get(n + "_ST_offset", Vector2.zero); }
        public void SetTextureScale(string n, Vector2 value) { mProps[n + "_ST_scale"] = value; }
        public Vector2 GetTextureScale(string n) { return Get(n + "_ST_scale", Vector2.one); }
        public void SetFloatArray(string n, float[] values) { mProps[n] = values; }
        public void SetVectorArray(string n, List<Vector4> values) { mProps[n] = values.ToArray(); }
        public void SetVectorArray(string n, Vector4[] values) { mProps[n] = values; }
        public void SetColorArray(string n, Color[] values) { mProps[n] = values; }
        public void SetOverrideTag(string tag, string val) { mProps["tag:" + tag] = val; }
        public string GetTag(string tag, bool searchFallbacks) { return Get("tag:" + tag, ""); }
        public string GetTag(string tag, bool searchFallbacks, string defaultValue) { return Get("tag:" + tag, defaultValue); }
        public void EnableKeyword(string keyword) { mKeywords.Add(keyword); }
        public void DisableKeyword(string keyword) { mKeywords.Remove(keyword); }
        public bool IsKeywordEnabled(string keyword) { return mKeywords.Contains(keyword); }
        /// <summary>
        /// Always true, while Unity returns false when the pass cannot be used.
        /// </summary>
        public bool SetPass(int pass) { return true; }
        public void Lerp(Material start, Material end, float t)
        {
            foreach (var k in start.mProps.Keys.Union(end.mProps.Keys).ToList())
            {
                object a = start.mProps.TryGetValue(k, out var x) ? x : null, b = end.mProps.TryGetValue(k, out var y) ? y : null;
                if (a is float fa && b is float fb) mProps[k] = Mathf.Lerp(fa, fb, t);
                else if (a is Color ca && b is Color cb) mProps[k] = Color.Lerp(ca, cb, t);
                else if (a is Vector4 va && b is Vector4 vb) mProps[k] = Vector4.Lerp(va, vb, t);
            }
        }
    }

    public class MaterialPropertyBlock
    {
        private readonly Dictionary<string, object> mProps = new Dictionary<string, object>();
        public bool isEmpty { get { return mProps.Count == 0; } }
        public void Clear() { mProps.Clear(); }
        public void SetFloat(string n, float v) { mProps[n] = v; }
        public void SetFloat(int id, float v) { mProps[Shader.NameOfID(id)] = v; }
        public void SetColor(string n, Color v) { mProps[n] = v; }
        public void SetColor(int id, Color v) { mProps[Shader.NameOfID(id)] = v; }
        public void SetVector(string n, Vector4 v) { mProps[n] = v; }
        public void SetVector(int id, Vector4 v) { mProps[Shader.NameOfID(id)] = v; }
        public void SetTexture(string n, Texture v) { mProps[n] = v; }
        public void SetTexture(int id, Texture v) { mProps[Shader.NameOfID(id)] = v; }
        public float GetFloat(string n) { return mProps.TryGetValue(n, out var v) && v is float f ? f : 0f; }
        public Color GetColor(string n) { return mProps.TryGetValue(n, out var v) && v is Color c ? c : Color.clear; }
        public Vector4 GetVector(string n) { return mProps.TryGetValue(n, out var v) && v is Vector4 c ? c : Vector4.zero; }
        public Texture GetTexture(string n) { return mProps.TryGetValue(n, out var v) ? v as Texture : null; }
    }

    public struct BoneWeight
    {
        public int boneIndex0, boneIndex1, boneIndex2, boneIndex3;
        public float weight0, weight1, weight2, weight3;
    }

    /// <summary>Vertex, index, uv and colour arrays; bounds are computed from the vertices.</summary>
    public sealed class Mesh : Object
    {
        private Vector3[] mVertices = new Vector3[0];
        private Dictionary<int, int[]> mSubMeshes = new Dictionary<int, int[]> { { 0, new int[0] } };
        public Vector3[] normals { get; set; } = new Vector3[0];
        public Vector4[] tangents { get; set; } = new Vector4[0];
        public Vector2[] uv { get; set; } = new Vector2[0];
        public Vector2[] uv2 { get; set; } = new Vector2[0];
        public Vector2[] uv3 { get; set; } = new Vector2[0];
        public Vector2[] uv4 { get; set; } = new Vector2[0];
        public Color[] colors { get; set; } = new Color[0];
        public Color32[] colors32 { get { return colors.Select(c => (Color32)c).ToArray(); } set { colors = value.Select(c => (Color)c).ToArray(); } }
        public BoneWeight[] boneWeights { get; set; } = new BoneWeight[0];
        public Matrix4x4[] bindposes { get; set; } = new Matrix4x4[0];
        public Bounds bounds { get; set; }
        public bool isReadable { get { return true; } }
        public int subMeshCount
        {
            get { return mSubMeshes.Count; }
            set { for (int i = 0; i < value; i++) if (!mSubMeshes.ContainsKey(i)) mSubMeshes[i] = new int[0]; foreach (var k in mSubMeshes.Keys.Where(k => k >= value).ToList()) mSubMeshes.Remove(k); }
        }
        public Vector3[] vertices { get { return (Vector3[])mVertices.Clone(); } set { mVertices = (Vector3[])(value ?? new Vector3[0]).Clone(); RecalculateBounds(); } }
        public int vertexCount { get { return mVertices.Length; } }
        public int[] triangles { get { return mSubMeshes.Values.SelectMany(t => t).ToArray(); } set { mSubMeshes = new Dictionary<int, int[]> { { 0, (int[])(value ?? new int[0]).Clone() } }; } }
        public int[] GetTriangles(int submesh) { return mSubMeshes.TryGetValue(submesh, out var t) ? (int[])t.Clone() : new int[0]; }
        public int[] GetIndices(int submesh) { return GetTriangles(submesh); }
        public void GetIndices(List<int> indices, int submesh) { indices.Clear(); indices.AddRange(GetTriangles(submesh)); }
        /// <summary>
        /// Any submesh index is accepted and adds that submesh, raising subMeshCount, while Unity
        /// reports an error for an index at or past subMeshCount.
        /// </summary>
        public void SetTriangles(int[] triangles, int submesh) { mSubMeshes[submesh] = (int[])triangles.Clone(); }
        public void SetTriangles(List<int> triangles, int submesh) { mSubMeshes[submesh] = triangles.ToArray(); }
        public void SetIndices(int[] indices, MeshTopology topology, int submesh) { mSubMeshes[submesh] = (int[])indices.Clone(); }
        public void SetVertices(List<Vector3> inVertices) { vertices = inVertices.ToArray(); }
        public void SetNormals(List<Vector3> inNormals) { normals = inNormals.ToArray(); }
        public void SetUVs(int channel, List<Vector2> uvs) { if (channel == 0) uv = uvs.ToArray(); else if (channel == 1) uv2 = uvs.ToArray(); else if (channel == 2) uv3 = uvs.ToArray(); else uv4 = uvs.ToArray(); }
        public void SetColors(List<Color> inColors) { colors = inColors.ToArray(); }
        public void GetVertices(List<Vector3> list) { list.Clear(); list.AddRange(mVertices); }
        public void Clear() { Clear(true); }
        public void Clear(bool keepVertexLayout)
        {
            mVertices = new Vector3[0]; mSubMeshes = new Dictionary<int, int[]> { { 0, new int[0] } };
            normals = new Vector3[0]; tangents = new Vector4[0]; uv = uv2 = uv3 = uv4 = new Vector2[0]; colors = new Color[0]; bounds = new Bounds();
        }
        public void RecalculateBounds()
        {
            if (mVertices.Length == 0) { bounds = new Bounds(); return; }
            var b = new Bounds(mVertices[0], Vector3.zero);
            foreach (var v in mVertices) b.Encapsulate(v);
            bounds = b;
        }
        public void RecalculateNormals()
        {
            var n = new Vector3[mVertices.Length];
            var tris = triangles;
            for (int i = 0; i + 2 < tris.Length; i += 3)
            {
                var face = Vector3.Cross(mVertices[tris[i + 1]] - mVertices[tris[i]], mVertices[tris[i + 2]] - mVertices[tris[i]]);
                n[tris[i]] += face; n[tris[i + 1]] += face; n[tris[i + 2]] += face;
            }
            normals = n.Select(v => v.normalized).ToArray();
        }
        /// <summary>
        /// Fills zero tangents, while Unity computes them from the normals and uv.
        /// </summary>
        public void RecalculateTangents() { tangents = new Vector4[mVertices.Length]; }
        public void MarkDynamic() { }
        public void Optimize() { }
        /// <summary>
        /// Does nothing, so isReadable stays true, while Unity frees the CPU copy when
        /// markNoLongerReadable is true.
        /// </summary>
        public void UploadMeshData(bool markNoLongerReadable) { }
        public void CombineMeshes(CombineInstance[] combine) { CombineMeshes(combine, true, true); }
        public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes) { CombineMeshes(combine, mergeSubMeshes, true); }
        /// <summary>
        /// mergeSubMeshes is ignored and the result is always one submesh; only vertices, uv and
        /// triangles are combined, so normals and colours keep their old values, while Unity
        /// combines those channels too.
        /// </summary>
        public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes, bool useMatrices)
        {
            var verts = new List<Vector3>(); var tris = new List<int>(); var uvs = new List<Vector2>();
            foreach (var c in combine)
            {
                if (c.mesh == null) continue;
                int offset = verts.Count;
                verts.AddRange(c.mesh.mVertices.Select(v => useMatrices ? c.transform.MultiplyPoint3x4(v) : v));
                uvs.AddRange(c.mesh.uv.Length == c.mesh.vertexCount ? c.mesh.uv : new Vector2[c.mesh.vertexCount]);
                tris.AddRange(c.mesh.GetTriangles(c.subMeshIndex).Select(i => i + offset));
            }
            vertices = verts.ToArray(); uv = uvs.ToArray(); triangles = tris.ToArray();
        }

        /// <summary>
        /// Sphere, Capsule and Cylinder all come out as boxes, the last two being two units tall,
        /// while Unity builds round meshes for them.
        /// </summary>
        internal static Mesh Primitive(PrimitiveType type)
        {
            var m = new Mesh { name = type.ToString() };
            float h = 0.5f;
            if (type == PrimitiveType.Quad || type == PrimitiveType.Plane)
            {
                float s = type == PrimitiveType.Plane ? 5f : h;
                m.vertices = type == PrimitiveType.Plane
                    ? new[] { new Vector3(-s, 0, -s), new Vector3(s, 0, -s), new Vector3(s, 0, s), new Vector3(-s, 0, s) }
                    : new[] { new Vector3(-s, -s, 0), new Vector3(s, -s, 0), new Vector3(s, s, 0), new Vector3(-s, s, 0) };
                m.triangles = new[] { 0, 2, 1, 0, 3, 2 };
            }
            else
            {
                float hy = type == PrimitiveType.Capsule || type == PrimitiveType.Cylinder ? 1f : h;
                m.vertices = new[]
                {
                    new Vector3(-h, -hy, -h), new Vector3(h, -hy, -h), new Vector3(h, hy, -h), new Vector3(-h, hy, -h),
                    new Vector3(-h, -hy, h), new Vector3(h, -hy, h), new Vector3(h, hy, h), new Vector3(-h, hy, h)
                };
                m.triangles = new[] { 0, 2, 1, 0, 3, 2, 4, 5, 6, 4, 6, 7, 0, 1, 5, 0, 5, 4, 3, 7, 6, 3, 6, 2, 0, 4, 7, 0, 7, 3, 1, 2, 6, 1, 6, 5 };
            }
            m.RecalculateNormals();
            return m;
        }
    }

    public struct CombineInstance
    {
        public Mesh mesh { get; set; }
        public int subMeshIndex { get; set; }
        public Matrix4x4 transform { get; set; }
    }

    public class Renderer : Component
    {
        private Material[] mSharedMaterials = new Material[0];
        private bool mInstanced;
        public bool enabled { get; set; } = true;
        /// <summary>
        /// Only checks enabled and active, while Unity's isVisible means some camera currently sees
        /// the renderer.
        /// </summary>
        public bool isVisible { get { return enabled && gameObject != null && gameObject.activeInHierarchy; } }
        public ShadowCastingMode shadowCastingMode { get; set; } = ShadowCastingMode.On;
        public bool castShadows { get { return shadowCastingMode != ShadowCastingMode.Off; } set { shadowCastingMode = value ? ShadowCastingMode.On : ShadowCastingMode.Off; } }
        public bool receiveShadows { get; set; } = true;
        public int sortingOrder { get; set; }
        public int sortingLayerID { get; set; }
        public string sortingLayerName { get; set; } = "Default";
        public int lightmapIndex { get; set; } = -1;
        public bool useLightProbes { get; set; }
        public Transform probeAnchor { get; set; }
        public Vector4 lightmapScaleOffset { get; set; }
        private MaterialPropertyBlock mBlock;

        public Material sharedMaterial { get { return mSharedMaterials.FirstOrDefault(); } set { mSharedMaterials = new[] { value }; mInstanced = false; } }
        public Material[] sharedMaterials { get { return (Material[])mSharedMaterials.Clone(); } set { mSharedMaterials = (Material[])(value ?? new Material[0]).Clone(); mInstanced = false; } }
        /// <summary>The renderer's own copies of its materials (made on first access, as the engine does).</summary>
        public Material material { get { return materials.FirstOrDefault(); } set { sharedMaterial = value; mInstanced = true; } }
        public Material[] materials
        {
            get
            {
                if (!mInstanced)
                {
                    mSharedMaterials = mSharedMaterials.Select(m => m == null ? null : new Material(m) { name = m.name + " (Instance)" }).ToArray();
                    mInstanced = true;
                }
                return (Material[])mSharedMaterials.Clone();
            }
            set { mSharedMaterials = (Material[])(value ?? new Material[0]).Clone(); mInstanced = true; }
        }

        /// <summary>The world box of the mesh (MeshFilter) or a unit box at the object's place.</summary>
        public virtual Bounds bounds
        {
            get
            {
                var mf = GetComponent<MeshFilter>();
                var local = mf != null && mf.sharedMesh != null ? mf.sharedMesh.bounds : new Bounds(Vector3.zero, Vector3.one);
                return Physics.WorldBounds(transform, local);
            }
        }
        public void SetPropertyBlock(MaterialPropertyBlock properties) { mBlock = properties; }
        /// <summary>
        /// Leaves dest unchanged, while Unity copies the renderer's block into it.
        /// </summary>
        public void GetPropertyBlock(MaterialPropertyBlock dest) { }
        public bool HasPropertyBlock() { return mBlock != null; }
    }

    public class MeshRenderer : Renderer { public Mesh additionalVertexStreams { get; set; } }
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public bool flipX { get; set; }
        public bool flipY { get; set; }
        public SpriteDrawMode drawMode { get; set; }
        public Vector2 size { get; set; }
    }
    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh { get; set; }
        public Transform[] bones { get; set; } = new Transform[0];
        public Transform rootBone { get; set; }
        public bool updateWhenOffscreen { get; set; }
        public Bounds localBounds { get; set; }
        private readonly Dictionary<int, float> mWeights = new Dictionary<int, float>();
        /// <summary>
        /// Copies the shared mesh's vertices and triangles as they are, while Unity bakes them in
        /// the current bone and blend shape pose.
        /// </summary>
        public void BakeMesh(Mesh mesh) { if (sharedMesh != null) { mesh.vertices = sharedMesh.vertices; mesh.triangles = sharedMesh.triangles; } }
        public float GetBlendShapeWeight(int index) { return mWeights.TryGetValue(index, out var w) ? w : 0f; }
        public void SetBlendShapeWeight(int index, float value) { mWeights[index] = value; }
    }
    public class LineRenderer : Renderer
    {
        private Vector3[] mPositions = new Vector3[0];
        public float startWidth { get; set; } = 1f;
        public float endWidth { get; set; } = 1f;
        public float widthMultiplier { get; set; } = 1f;
        public Color startColor { get; set; } = Color.white;
        public Color endColor { get; set; } = Color.white;
        public bool useWorldSpace { get; set; } = true;
        public bool loop { get; set; }
        public AnimationCurve widthCurve { get; set; } = new AnimationCurve();
        public Gradient colorGradient { get; set; } = new Gradient();
        public int positionCount { get { return mPositions.Length; } set { Array.Resize(ref mPositions, Math.Max(0, value)); } }
        [Obsolete] public int numPositions { get { return positionCount; } set { positionCount = value; } }
        public void SetVertexCount(int count) { positionCount = count; }
        public void SetPosition(int index, Vector3 position) { mPositions[index] = position; }
        public Vector3 GetPosition(int index) { return mPositions[index]; }
        public void SetPositions(Vector3[] positions) { mPositions = (Vector3[])positions.Clone(); }
        public int GetPositions(Vector3[] positions) { int n = Math.Min(positions.Length, mPositions.Length); Array.Copy(mPositions, positions, n); return n; }
        public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
        public void SetColors(Color start, Color end) { startColor = start; endColor = end; }
    }
    public class TrailRenderer : Renderer
    {
        public float time { get; set; } = 5f;
        public float startWidth { get; set; } = 1f;
        public float endWidth { get; set; } = 1f;
        public bool emitting { get; set; } = true;
        public void Clear() { }
    }

    public sealed class MeshFilter : Component
    {
        private Mesh mMesh;
        private bool mInstanced;
        public Mesh sharedMesh { get { return mMesh; } set { mMesh = value; mInstanced = false; } }
        public Mesh mesh
        {
            get
            {
                if (!mInstanced && mMesh != null) { mMesh = (Mesh)Object.Instantiate(mMesh); mInstanced = true; }
                if (mMesh == null) { mMesh = new Mesh(); mInstanced = true; }
                return mMesh;
            }
            set { mMesh = value; mInstanced = true; }
        }
    }

    public sealed class Light : Behaviour
    {
        public LightType type { get; set; } = LightType.Point;
        public Color color { get; set; } = Color.white;
        public float intensity { get; set; } = 1f;
        public float range { get; set; } = 10f;
        public float spotAngle { get; set; } = 30f;
        public float shadowStrength { get; set; } = 1f;
        public LightShadows shadows { get; set; }
        public int cullingMask { get; set; } = -1;
        public float bounceIntensity { get; set; } = 1f;
        public Texture cookie { get; set; }
        public LightRenderMode renderMode { get; set; }
    }
    public enum LightRenderMode { Auto, ForcePixel, ForceVertex }

    public static class Graphics
    {
        /// <summary>Copies the source texture's size onto the destination; no pixels are drawn.</summary>
        public static void Blit(Texture source, RenderTexture dest) { }
        public static void Blit(Texture source, RenderTexture dest, Material mat) { }
        public static void Blit(Texture source, RenderTexture dest, Material mat, int pass) { }
        public static void Blit(Texture source, Material mat) { }
        public static void Blit(Texture source, Material mat, int pass) { }
        public static void DrawMesh(Mesh mesh, Vector3 position, Quaternion rotation, Material material, int layer) { }
        public static void DrawMesh(Mesh mesh, Matrix4x4 matrix, Material material, int layer) { }
        public static void DrawMeshNow(Mesh mesh, Vector3 position, Quaternion rotation) { }
        public static void DrawMeshNow(Mesh mesh, Matrix4x4 matrix) { }
        public static void DrawTexture(Rect screenRect, Texture texture) { }
        public static void DrawTexture(Rect screenRect, Texture texture, Material mat) { }
        public static void SetRenderTarget(RenderTexture rt) { RenderTexture.active = rt; }
        /// <summary>
        /// Does nothing, so a destination Texture2D keeps its own pixels, while Unity copies the
        /// texels.
        /// </summary>
        public static void CopyTexture(Texture src, Texture dst) { }
    }

    public static class RenderSettings
    {
        public static Material skybox { get; set; }
        public static bool fog { get; set; }
        public static Color fogColor { get; set; } = Color.gray;
        public static float fogDensity { get; set; } = 0.01f;
        public static FogMode fogMode { get; set; } = FogMode.ExponentialSquared;
        public static float fogStartDistance { get; set; }
        public static float fogEndDistance { get; set; } = 300f;
        public static Color ambientLight { get; set; } = new Color(0.2f, 0.2f, 0.2f);
        public static Color ambientSkyColor { get { return ambientLight; } set { ambientLight = value; } }
        public static float ambientIntensity { get; set; } = 1f;
        public static Light sun { get; set; }
        public static AmbientMode ambientMode { get; set; }
    }

    /// <summary>Screenshots: the file is written as an empty PNG-named file (nothing is rendered).</summary>
    public static class ScreenCapture
    {
        public static void CaptureScreenshot(string filename) { CaptureScreenshot(filename, 1); }
        /// <summary>
        /// superSize is ignored, while Unity multiplies the capture resolution by it.
        /// </summary>
        public static void CaptureScreenshot(string filename, int superSize)
        {
            var path = Path.IsPathRooted(filename) ? filename : Path.Combine(Application.persistentDataPath, filename);
            File.WriteAllBytes(path, new byte[0]);
        }
        /// <summary>
        /// Blank pixels at the screen size, while Unity fills them with the rendered frame.
        /// </summary>
        public static Texture2D CaptureScreenshotAsTexture() { return new Texture2D(Screen.width, Screen.height); }
        public static Texture2D CaptureScreenshotAsTexture(int superSize) { return CaptureScreenshotAsTexture(); }
    }
}

namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode { Off, On, TwoSided, ShadowsOnly }
    public enum AmbientMode { Skybox = 0, Trilight = 1, Flat = 3, Custom = 4 }
    public enum BlendMode { Zero, One, DstColor, SrcColor, OneMinusDstColor, SrcAlpha, OneMinusSrcColor, DstAlpha, OneMinusDstAlpha, SrcAlphaSaturate, OneMinusSrcAlpha }
    public enum CompareFunction { Disabled, Never, Less, Equal, LessEqual, Greater, NotEqual, GreaterEqual, Always }
    public enum CullMode { Off, Front, Back }
    public enum RenderQueue { Background = 1000, Geometry = 2000, AlphaTest = 2450, GeometryLast = 2500, Transparent = 3000, Overlay = 4000 }
    public enum ReflectionProbeUsage { Off, BlendProbes, BlendProbesAndSkybox, Simple }
    public enum LightProbeUsage { Off, BlendProbes, UseProxyVolume = 2 }
    public enum CameraEvent { BeforeDepthTexture, AfterDepthTexture, BeforeDepthNormalsTexture, AfterDepthNormalsTexture, BeforeGBuffer, AfterGBuffer, BeforeLighting, AfterLighting, BeforeFinalPass, AfterFinalPass, BeforeForwardOpaque, AfterForwardOpaque, BeforeImageEffectsOpaque, AfterImageEffectsOpaque, BeforeSkybox, AfterSkybox, BeforeForwardAlpha, AfterForwardAlpha, BeforeImageEffects, AfterImageEffects, AfterEverything }
}

/// <summary>
/// Stand-in for the Standard Assets' image effect base (PostEffectsBase, global namespace): an
/// effect checks that image effects and its shader are supported and switches itself off when not.
/// </summary>
public abstract class PostEffectsBase : UnityEngine.MonoBehaviour
{
    protected bool isSupported = true;

    protected virtual bool CheckResources()
    {
        return isSupported;
    }

    /// <summary>
    /// needDepth is ignored here, while the Standard Assets version also checks depth support and
    /// turns on the camera's depth texture when it is true.
    /// </summary>
    protected bool CheckSupport(bool needDepth)
    {
        isSupported = true;
        if (!UnityEngine.SystemInfo.supportsImageEffects)
        {
            NotSupported();
            return false;
        }
        return true;
    }

    /// <summary>The given material while it still uses the shader, else a new one; null when the shader is missing or unsupported.</summary>
    protected UnityEngine.Material CheckShaderAndCreateMaterial(UnityEngine.Shader shader, UnityEngine.Material materialToCreate)
    {
        if (shader == null || !shader.isSupported)
        {
            NotSupported();
            return null;
        }
        if (materialToCreate != null && materialToCreate.shader == shader)
            return materialToCreate;
        return new UnityEngine.Material(shader);
    }

    protected void ReportAutoDisable()
    {
        UnityEngine.Debug.LogWarning("The image effect " + ToString() + " has been disabled as it's not supported on the current platform.");
    }

    private void NotSupported()
    {
        enabled = false;
        isSupported = false;
    }
}
