// Stand-in for the Unity engine's asset loading (Resources, TextAsset, ScriptableObject, AssetBundle,
// Caching). Resources load from the folder Resources/ under Application.StandInRoot: a file found there
// is read (text, bytes, image size); missing art comes back as a blank placeholder of the asked type
// (a missing TextAsset is null, as text is data, not art).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        private readonly byte[] mBytes;
        public TextAsset() : this("") { }
        public TextAsset(string text) { mBytes = Encoding.UTF8.GetBytes(text ?? ""); }
        internal TextAsset(byte[] bytes, string name) { mBytes = bytes; this.name = name; }
        public string text { get { return Encoding.UTF8.GetString(StripBom(mBytes)); } }
        public byte[] bytes { get { return mBytes; } }
        public long dataSize { get { return mBytes.LongLength; } }
        private static byte[] StripBom(byte[] b) { return b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF ? b.Skip(3).ToArray() : b; }
        public override string ToString() { return text; }
    }

    public class ScriptableObject : Object
    {
        public ScriptableObject() { }
        public static ScriptableObject CreateInstance(string className)
        {
            var type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(className, false)).FirstOrDefault(t => t != null)
                ?? AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => { try { return a.GetTypes(); } catch { return new Type[0]; } }).FirstOrDefault(t => t.Name == className);
            return type == null ? null : CreateInstance(type);
        }
        public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
        /// <summary>Makes the object and runs its Awake and OnEnable, as the engine does.</summary>
        public static ScriptableObject CreateInstance(Type type)
        {
            var so = (ScriptableObject)Activator.CreateInstance(type, true);
            sLooseObjects.Add(so);
            MessageCalls.Invoke(so, "Awake", null);
            MessageCalls.Invoke(so, "OnEnable", null);
            return so;
        }
        internal override void OnDestroyObject()
        {
            MessageCalls.Invoke(this, "OnDisable", null);
            MessageCalls.Invoke(this, "OnDestroy", null);
            sLooseObjects.Remove(this);
        }
        public void SetDirty() { }
    }

    public class ResourceRequest : AsyncOperation
    {
        internal Object mAsset;
        public Object asset { get { return mAsset; } }
    }

    public static class Resources
    {
        private static readonly Dictionary<(string, Type), Object> sLoaded = new Dictionary<(string, Type), Object>();
        public static string Folder { get { return Path.Combine(Application.StandInRoot, "Resources"); } }

        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static Object Load(string path, Type systemTypeInstance)
        {
            if (path == null) return null;
            var key = (path, systemTypeInstance);
            if (sLoaded.TryGetValue(key, out var known) && known) return known;
            // If no file is found, a placeholder is still built for art types such as Texture2D,
            // Sprite, GameObject or AudioClip. Unity instead returns null when nothing exists at
            // the path. Here only TextAsset, or an abstract type, gives null.
            var file = FindFile(Folder, path);
            var asset = AssetLoading.Make(systemTypeInstance, Path.GetFileName(path), file);
            if (asset != null) sLoaded[key] = asset;
            return asset;
        }
        public static ResourceRequest LoadAsync(string path) { return LoadAsync(path, typeof(Object)); }
        public static ResourceRequest LoadAsync<T>(string path) where T : Object { return LoadAsync(path, typeof(T)); }
        public static ResourceRequest LoadAsync(string path, Type type)
        {
            var req = new ResourceRequest();
            req.mAsset = Load(path, type);
            // The asset is loaded at once during this call, and only the request's completion is
            // put off to the next frame through PlayerLoop.AtNextFrame. Unity instead loads the
            // asset in the background.
            PlayerLoop.AtNextFrame(req.Finish);
            return req;
        }
        public static T[] LoadAll<T>(string path) where T : Object { return LoadAll(path, typeof(T)).Cast<T>().ToArray(); }
        public static Object[] LoadAll(string path) { return LoadAll(path, typeof(Object)); }
        public static Object[] LoadAll(string path, Type type)
        {
            var dir = Path.Combine(Folder, path ?? "");
            if (!Directory.Exists(dir)) return new Object[0];
            return Directory.GetFiles(dir, "*", SearchOption.AllDirectories).Where(f => !f.EndsWith(".meta"))
                .Select(f => Path.ChangeExtension(Path.GetRelativePath(Folder, f), null).Replace('\\', '/'))
                .Select(p => Load(p, type)).Where(o => o != null).ToArray();
        }
        public static T[] FindObjectsOfTypeAll<T>() where T : Object { return FindObjectsOfTypeAll(typeof(T)).Cast<T>().ToArray(); }
        public static Object[] FindObjectsOfTypeAll(Type type)
        {
            return Object.FindObjectsOfType(type, true).Concat(sLoaded.Values.Where(o => o && type.IsInstanceOfType(o))).Distinct().ToArray();
        }
        public static void UnloadAsset(Object assetToUnload) { foreach (var k in sLoaded.Where(p => p.Value == (object)assetToUnload).Select(p => p.Key).ToList()) sLoaded.Remove(k); }
        /// <summary>
        /// Nothing is released, unlike Unity, which unloads assets that are no longer referenced.
        /// The cache in sLoaded keeps everything, and the operation just finishes next frame.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { var op = new AsyncOperation(); PlayerLoop.AtNextFrame(op.Finish); return op; }
        /// <summary>
        /// This always builds a blank placeholder named by the path. Unity instead returns the
        /// engine's own built-in asset of that name.
        /// </summary>
        public static T GetBuiltinResource<T>(string path) where T : Object { return (T)AssetLoading.Make(typeof(T), path, null); }

        /// <summary>The file for an asset path given without extension, or null.</summary>
        internal static string FindFile(string folder, string path)
        {
            var full = Path.Combine(folder, path);
            if (File.Exists(full)) return full;
            var dir = Path.GetDirectoryName(full);
            if (!Directory.Exists(dir)) return null;
            var name = Path.GetFileName(full);
            return Directory.GetFiles(dir, name + ".*").Where(f => !f.EndsWith(".meta")).OrderBy(f => f).FirstOrDefault();
        }
    }

    /// <summary>Makes an asset object from a file (when there is one) or a blank placeholder.</summary>
    internal static class AssetLoading
    {
        internal static Object Make(Type type, string name, string file)
        {
            byte[] bytes = file != null ? File.ReadAllBytes(file) : null;
            bool text = file != null && new[] { ".txt", ".json", ".xml", ".bytes", ".csv", ".yaml", ".html", ".htm", ".lua" }.Contains(Path.GetExtension(file).ToLowerInvariant());
            if (type == typeof(Object)) type = text ? typeof(TextAsset) : bytes != null && IsImage(bytes) ? typeof(Texture2D) : typeof(GameObject);
            Object result;
            if (type == typeof(TextAsset))
            {
                if (bytes == null) return null;
                result = new TextAsset(bytes, name);
            }
            else if (typeof(Texture2D).IsAssignableFrom(type) || type == typeof(Texture))
            {
                var tex = new Texture2D(2, 2);
                if (bytes != null) tex.LoadImage(bytes);
                result = tex;
            }
            else if (type == typeof(Sprite))
            {
                var tex = (Texture2D)Make(typeof(Texture2D), name, file);
                result = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
            }
            else if (type == typeof(GameObject)) result = GameObject.CreateAsset(name);
            else if (typeof(Component).IsAssignableFrom(type))
            {
                if (type.IsAbstract) return null;
                var go = GameObject.CreateAsset(name);
                result = typeof(Transform).IsAssignableFrom(type) ? go.transform : go.AddComponent(type);
            }
            else if (typeof(ScriptableObject).IsAssignableFrom(type))
            {
                if (type.IsAbstract) return null;
                result = ScriptableObject.CreateInstance(type);
                if (bytes != null && text) JsonUtility.FromJsonOverwrite(Encoding.UTF8.GetString(bytes), result);
            }
            else if (type == typeof(AudioClip)) result = AudioClip.Create(name, 1, 1, 44100, false);
            else if (type == typeof(Material)) result = new Material(Shader.Find("Standard"));
            else if (type == typeof(Shader)) result = Shader.Find(name);
            else if (!type.IsAbstract && type.GetConstructor(Type.EmptyTypes) != null) result = (Object)Activator.CreateInstance(type);
            else return null;
            result.name = name;
            return result;
        }

        private static bool IsImage(byte[] b) { return b.Length > 8 && (b[0] == 0x89 && b[1] == 0x50 || b[0] == 0xFF && b[1] == 0xD8); }
    }

    public class AssetBundleRequest : AsyncOperation
    {
        internal Object[] mAll = new Object[0];
        public Object asset { get { return mAll.FirstOrDefault(); } }
        public Object[] allAssets { get { return mAll; } }
    }

    public class AssetBundleCreateRequest : AsyncOperation
    {
        internal AssetBundle mBundle;
        public AssetBundle assetBundle { get { return mBundle; } }
    }

    /// <summary>A bundle read from a file or from memory. A bundle that is a folder serves the files in it;
    /// a bundle that is a file serves placeholders for the names asked.</summary>
    public class AssetBundle : Object
    {
        private static readonly List<AssetBundle> sLoaded = new List<AssetBundle>();
        private readonly string mFolder;
        private readonly Dictionary<(string, Type), Object> mAssets = new Dictionary<(string, Type), Object>();
        public bool isStreamedSceneAssetBundle { get; private set; }
        public Object mainAsset { get { return LoadAsset(name, typeof(Object)); } }

        private AssetBundle(string name, string folder) { this.name = name; mFolder = folder; sLoaded.Add(this); }

        public static AssetBundle LoadFromFile(string path) { return LoadFromFile(path, 0u, 0ul); }
        public static AssetBundle LoadFromFile(string path, uint crc) { return LoadFromFile(path, crc, 0ul); }
        /// <summary>
        /// crc and offset are ignored, unlike Unity, which checks the CRC and starts reading at
        /// offset. The contents of a plain file are never read.
        /// </summary>
        public static AssetBundle LoadFromFile(string path, uint crc, ulong offset)
        {
            if (path == null) return null;
            if (Directory.Exists(path)) return new AssetBundle(Path.GetFileName(path.TrimEnd('/')), path);
            if (!File.Exists(path)) { Debug.LogError("Unable to open archive file: " + path); return null; }
            return new AssetBundle(Path.GetFileNameWithoutExtension(path), null);
        }
        public static AssetBundleCreateRequest LoadFromFileAsync(string path) { return LoadFromFileAsync(path, 0u, 0ul); }
        public static AssetBundleCreateRequest LoadFromFileAsync(string path, uint crc) { return LoadFromFileAsync(path, crc, 0ul); }
        public static AssetBundleCreateRequest LoadFromFileAsync(string path, uint crc, ulong offset)
        {
            var req = new AssetBundleCreateRequest { mBundle = LoadFromFile(path, crc, offset) };
            PlayerLoop.AtNextFrame(req.Finish);
            return req;
        }
        public static AssetBundle LoadFromMemory(byte[] binary) { return LoadFromMemory(binary, 0u); }
        /// <summary>
        /// The bytes are never parsed and crc is ignored, unlike Unity. Any non-empty array gives a
        /// folderless bundle named memory that serves placeholders.
        /// </summary>
        public static AssetBundle LoadFromMemory(byte[] binary, uint crc) { return binary == null || binary.Length == 0 ? null : new AssetBundle("memory", null); }
        public static AssetBundleCreateRequest LoadFromMemoryAsync(byte[] binary) { return LoadFromMemoryAsync(binary, 0u); }
        public static AssetBundleCreateRequest LoadFromMemoryAsync(byte[] binary, uint crc)
        {
            var req = new AssetBundleCreateRequest { mBundle = LoadFromMemory(binary, crc) };
            PlayerLoop.AtNextFrame(req.Finish);
            return req;
        }
        [Obsolete] public static AssetBundle CreateFromFile(string path) { return LoadFromFile(path); }
        [Obsolete] public static AssetBundleCreateRequest CreateFromMemory(byte[] binary) { return LoadFromMemoryAsync(binary); }
        [Obsolete] public static AssetBundle CreateFromMemoryImmediate(byte[] binary) { return LoadFromMemory(binary); }
        public static AssetBundle[] GetAllLoadedAssetBundles() { return sLoaded.Where(b => b).ToArray(); }
        public static void UnloadAllAssetBundles(bool unloadAllObjects) { foreach (var b in sLoaded.ToList()) b.Unload(unloadAllObjects); }

        /// <summary>
        /// A bundle with no folder reports true for every name. Unity answers true only for assets
        /// the bundle really contains.
        /// </summary>
        public bool Contains(string n) { return mFolder == null || Resources.FindFile(mFolder, n) != null; }
        public string[] GetAllAssetNames()
        {
            if (mFolder == null) return mAssets.Keys.Select(k => k.Item1).Distinct().ToArray();
            return Directory.GetFiles(mFolder, "*", SearchOption.AllDirectories).Select(f => Path.GetRelativePath(mFolder, f).Replace('\\', '/').ToLowerInvariant()).ToArray();
        }
        public string[] GetAllScenePaths() { return new string[0]; }

        public T LoadAsset<T>(string n) where T : Object { return (T)LoadAsset(n, typeof(T)); }
        public Object LoadAsset(string n) { return LoadAsset(n, typeof(Object)); }
        public Object LoadAsset(string n, Type type)
        {
            if (n == null) return null;
            var key = (n, type);
            if (mAssets.TryGetValue(key, out var known) && known) return known;
            var file = mFolder != null ? Resources.FindFile(mFolder, n) : null;
            if (mFolder != null && file == null && type == typeof(TextAsset)) return null;
            var asset = AssetLoading.Make(type, Path.GetFileNameWithoutExtension(n), file);
            if (asset != null) mAssets[key] = asset;
            return asset;
        }
        public AssetBundleRequest LoadAssetAsync(string n) { return LoadAssetAsync(n, typeof(Object)); }
        public AssetBundleRequest LoadAssetAsync<T>(string n) where T : Object { return LoadAssetAsync(n, typeof(T)); }
        public AssetBundleRequest LoadAssetAsync(string n, Type type)
        {
            var req = new AssetBundleRequest();
            var a = LoadAsset(n, type);
            req.mAll = a != null ? new[] { a } : new Object[0];
            PlayerLoop.AtNextFrame(req.Finish);
            return req;
        }
        public T[] LoadAllAssets<T>() where T : Object { return LoadAllAssets(typeof(T)).Cast<T>().ToArray(); }
        public Object[] LoadAllAssets() { return LoadAllAssets(typeof(Object)); }
        public Object[] LoadAllAssets(Type type) { return GetAllAssetNames().Select(n => LoadAsset(Path.ChangeExtension(n, null), type)).Where(o => o != null).ToArray(); }
        public AssetBundleRequest LoadAllAssetsAsync() { return LoadAllAssetsAsync(typeof(Object)); }
        public AssetBundleRequest LoadAllAssetsAsync<T>() { return LoadAllAssetsAsync(typeof(T)); }
        public AssetBundleRequest LoadAllAssetsAsync(Type type)
        {
            var req = new AssetBundleRequest { mAll = LoadAllAssets(type) };
            PlayerLoop.AtNextFrame(req.Finish);
            return req;
        }
        [Obsolete] public Object Load(string n) { return LoadAsset(n); }
        [Obsolete] public Object Load(string n, Type type) { return LoadAsset(n, type); }
        [Obsolete] public AssetBundleRequest LoadAsync(string n, Type type) { return LoadAssetAsync(n, type); }
        [Obsolete] public Object[] LoadAll() { return LoadAllAssets(); }
        [Obsolete] public Object[] LoadAll(Type type) { return LoadAllAssets(type); }

        public void Unload(bool unloadAllLoadedObjects)
        {
            if (unloadAllLoadedObjects) foreach (var a in mAssets.Values) DestroyNow(a);
            mAssets.Clear();
            sLoaded.Remove(this);
            mDestroyed = true;
        }
    }

    /// <summary>The download cache: files that WWW.LoadFromCacheOrDownload keeps under Cache/ in the stand-in's folder.</summary>
    public static class Caching
    {
        public static bool enabled { get; set; } = true;
        public static bool ready { get { return true; } }
        public static long maximumAvailableDiskSpace { get; set; } = long.MaxValue;
        public static long spaceOccupied { get { return Directory.GetFiles(Application.temporaryCachePath, "*", SearchOption.AllDirectories).Sum(f => new FileInfo(f).Length); } }
        public static long spaceFree { get { return Math.Max(0L, maximumAvailableDiskSpace - spaceOccupied); } }
        public static int expirationDelay { get; set; } = 150 * 24 * 3600;
        public static bool compressionEnabled { get; set; }
        [Obsolete] public static bool Authorize(string name, string domain, long size, string signature) { return true; }
        [Obsolete] public static bool Authorize(string name, string domain, long size, int expiration, string signature) { return true; }
        public static bool ClearCache() { return CleanCache(); }
        public static bool CleanCache()
        {
            foreach (var f in Directory.GetFiles(Application.temporaryCachePath, "*", SearchOption.AllDirectories)) File.Delete(f);
            return true;
        }
        public static bool IsVersionCached(string url, int version) { return File.Exists(CacheFile(url, version)); }
        internal static string CacheFile(string url, int version)
        {
            var hash = Convert.ToHexString(System.Security.Cryptography.SHA1.HashData(Encoding.UTF8.GetBytes(url)));
            return Path.Combine(Application.temporaryCachePath, hash + "_" + version);
        }
    }
}
