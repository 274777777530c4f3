// Stand-in for the Unity engine's web access (WWW, WWWForm): real HTTP through HttpClient on a
// background task, file:// addresses read from disk; isDone turns true when the answer is in, and a
// coroutine that yields the WWW waits for it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWWForm
    {
        private readonly List<(string name, byte[] data, string fileName, string mime)> mFields = new List<(string, byte[], string, string)>();
        public Dictionary<string, string> headers { get { return new Dictionary<string, string> { { "Content-Type", mFields.Any(f => f.fileName != null) ? "multipart/form-data; boundary=" + Boundary : "application/x-www-form-urlencoded" } }; } }
        /// <summary>
        /// The boundary is a fixed string in this stub, unlike Unity, which generates a random
        /// boundary for each form.
        /// </summary>
        private const string Boundary = "standinboundary";
        public void AddField(string fieldName, string value) { AddField(fieldName, value, Encoding.UTF8); }
        public void AddField(string fieldName, string value, Encoding e) { mFields.Add((fieldName, e.GetBytes(value ?? ""), null, null)); }
        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
        public void AddBinaryData(string fieldName, byte[] contents) { AddBinaryData(fieldName, contents, "file.dat", "application/octet-stream"); }
        public void AddBinaryData(string fieldName, byte[] contents, string fileName) { AddBinaryData(fieldName, contents, fileName, "application/octet-stream"); }
        public void AddBinaryData(string fieldName, byte[] contents, string fileName, string mimeType) { mFields.Add((fieldName, contents, fileName, mimeType)); }
        public byte[] data
        {
            get
            {
                if (mFields.All(f => f.fileName == null))
                    return Encoding.UTF8.GetBytes(string.Join("&", mFields.Select(f => Uri.EscapeDataString(f.name) + "=" + Uri.EscapeDataString(Encoding.UTF8.GetString(f.data)))));
                var ms = new MemoryStream();
                foreach (var f in mFields)
                {
                    var head = "--" + Boundary + "\r\nContent-Disposition: form-data; name=\"" + f.name + "\"" + (f.fileName != null ? "; filename=\"" + f.fileName + "\"\r\nContent-Type: " + f.mime : "") + "\r\n\r\n";
                    var hb = Encoding.UTF8.GetBytes(head); ms.Write(hb, 0, hb.Length); ms.Write(f.data, 0, f.data.Length); ms.Write(new byte[] { 13, 10 }, 0, 2);
                }
                var end = Encoding.UTF8.GetBytes("--" + Boundary + "--\r\n"); ms.Write(end, 0, end.Length);
                return ms.ToArray();
            }
        }
    }

    public class WWW : CustomYieldInstruction, IDisposable
    {
        private static readonly HttpClient sClient = new HttpClient();
        private volatile bool mDone;
        private byte[] mBytes = new byte[0];
        private string mError;
        private Dictionary<string, string> mHeaders = new Dictionary<string, string>();
        private float mProgress;
        private AssetBundle mBundle;
        private Texture2D mTexture;
        public string url { get; }
        public bool isDone { get { return mDone; } }
        public override bool keepWaiting { get { return !mDone; } }
        public string error { get { return mDone ? mError : null; } }
        public byte[] bytes { get { return mDone ? mBytes : new byte[0]; } }
        public int bytesDownloaded { get { return bytes.Length; } }
        public string text { get { return mDone ? Encoding.UTF8.GetString(mBytes) : ""; } }
        /// <summary>
        /// `mProgress` is set only when the fetch ends, so progress reads 0 until done and then 1,
        /// unlike Unity, which reports partial download progress.
        /// </summary>
        public float progress { get { return mDone ? 1f : mProgress; } }
        public float uploadProgress { get { return mDone ? 1f : 0f; } }
        public Dictionary<string, string> responseHeaders { get { return mDone ? mHeaders : new Dictionary<string, string>(); } }
        public ThreadPriority threadPriority { get; set; }
        public Texture2D texture { get { if (mTexture == null) { mTexture = new Texture2D(2, 2); mTexture.LoadImage(bytes); } return mTexture; } }
        public Texture2D textureNonReadable { get { return texture; } }
        /// <summary>
        /// Every call makes a new one-sample silent clip and ignores the downloaded bytes, unlike
        /// Unity, which decodes the downloaded audio.
        /// </summary>
        public AudioClip audioClip { get { return AudioClip.Create(Path.GetFileNameWithoutExtension(url), 1, 1, 44100, false); } }
        public AudioClip GetAudioClip(bool threeD) { return audioClip; }
        public AudioClip GetAudioClip(bool threeD, bool stream) { return audioClip; }
        public AudioClip GetAudioClip(bool threeD, bool stream, AudioType audioType) { return audioClip; }
        public AssetBundle assetBundle { get { if (mBundle == null && mDone && mError == null) mBundle = AssetBundle.LoadFromMemory(mBytes); return mBundle; } }
        public void LoadImageIntoTexture(Texture2D tex) { tex.LoadImage(bytes); }

        public WWW(string url) : this(url, null, null) { }
        public WWW(string url, WWWForm form) : this(url, form.data, form.headers) { }
        public WWW(string url, byte[] postData) : this(url, postData, null) { }
        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            this.url = url;
            Task.Run(() => Fetch(url, postData, headers));
        }

        /// <summary>The disk path of a file:// address. As in the player, "file:///" + an absolute path
        /// (one slash more on Linux and macOS, "file:////tmp/x") names that path, not a network share.</summary>
        private static string FilePath(string address)
        {
            var path = Uri.UnescapeDataString(address.Substring("file://".Length));
            if (path.Length > 2 && path[0] == '/' && path[2] == ':') return path.Substring(1);
            return path.StartsWith("//") ? path.Substring(1) : path;
        }

        private async Task Fetch(string address, byte[] postData, Dictionary<string, string> headers)
        {
            try
            {
                if (address.StartsWith("file://", StringComparison.OrdinalIgnoreCase) || File.Exists(address))
                {
                    var path = address.StartsWith("file://", StringComparison.OrdinalIgnoreCase) ? FilePath(address) : address;
                    if (File.Exists(path)) mBytes = File.ReadAllBytes(path);
                    else mError = "Couldn't open file " + path;
                    return;
                }
                using (var request = new HttpRequestMessage(postData != null ? HttpMethod.Post : HttpMethod.Get, address))
                {
                    if (postData != null) request.Content = new ByteArrayContent(postData);
                    if (headers != null)
                        foreach (var h in headers)
                            if (!request.Headers.TryAddWithoutValidation(h.Key, h.Value) && request.Content != null)
                            {
                                request.Content.Headers.Remove(h.Key);
                                request.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
                            }
                    using (var response = await sClient.SendAsync(request).ConfigureAwait(false))
                    {
                        mBytes = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                        var hs = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                        foreach (var h in response.Headers.Concat(response.Content.Headers)) hs[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
                        hs["STATUS"] = "HTTP/" + response.Version + " " + (int)response.StatusCode + " " + response.ReasonPhrase;
                        mHeaders = hs;
                        if (!response.IsSuccessStatusCode) mError = (int)response.StatusCode + " " + response.ReasonPhrase;
                    }
                }
            }
            catch (Exception e) { mError = e.InnerException?.Message ?? e.Message; }
            finally { mProgress = 1f; mDone = true; }
        }

        /// <summary>Keeps the downloaded bytes under Caching's folder and serves them again for the same url and version.</summary>
        public static WWW LoadFromCacheOrDownload(string url, int version) { return LoadFromCacheOrDownload(url, version, 0u); }
        /// <summary>
        /// The crc argument is ignored in this stub, unlike Unity, which checks a nonzero CRC
        /// against the downloaded bundle.
        /// </summary>
        public static WWW LoadFromCacheOrDownload(string url, int version, uint crc)
        {
            var file = Caching.CacheFile(url, version);
            if (Caching.enabled && File.Exists(file)) return new WWW("file://" + file);
            var www = new WWW(url);
            if (Caching.enabled)
                Task.Run(async () =>
                {
                    while (!www.mDone) await Task.Delay(10).ConfigureAwait(false);
                    if (www.mError == null) File.WriteAllBytes(file, www.mBytes);
                });
            return www;
        }
        public static string EscapeURL(string s) { return Uri.EscapeDataString(s ?? "").Replace("%20", "+"); }
        /// <summary>
        /// The Encoding argument is ignored in both overloads. Escaping always goes through `Uri`'s
        /// UTF-8 handling, unlike Unity, which uses the given encoding.
        /// </summary>
        public static string EscapeURL(string s, Encoding e) { return EscapeURL(s); }
        public static string UnEscapeURL(string s) { return Uri.UnescapeDataString((s ?? "").Replace("+", " ")); }
        public static string UnEscapeURL(string s, Encoding e) { return UnEscapeURL(s); }
        public void Dispose() { }
    }
}
