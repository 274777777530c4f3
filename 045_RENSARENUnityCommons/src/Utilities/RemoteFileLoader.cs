/*
 * Builds URLs from a fixed base address and fetches textures, text and asset bundles with Unity's
 * WWW, running each download as a coroutine on the injected coroutine service. The outcome goes to
 * a callback as a LoadResult holding either the converted value or an error message. Every load
 * method turns its path into a URL with GetUrl, creates the WWW and hands it to one of two
 * LoadCoroutine overloads, which differ only in whether a timeout applies. Only asset bundles can
 * come from the Unity cache, and only they return a progress object.
 */
namespace RENSAREN.UnityCommons.Utilities {
    using System;
    using System.Collections;

    using RENSAREN.UnityCommons.Interfaces;
    using RENSAREN.UnityCommons.Interfaces.Utilities;
    using UnityEngine;

    public class RemoteFileLoader : IRemoteFileLoader, IFileLoader {
        private readonly ICoroutineService mCoroutineService;
        private readonly string mBaseUrl;
        private readonly int mCurrentAssetBundleCacheVersion;
        private readonly bool mUseAssetBundleCaching;

        /// <param name="baseUrl">Should be sth like http://localhost:8080/ </param>
        public RemoteFileLoader(string baseUrl, ICoroutineService coroutineService, int assetBundleCacheVersion, bool useAssetBundleCaching) {
            this.mBaseUrl = (baseUrl.EndsWith("/") || baseUrl == string.Empty) ? baseUrl : baseUrl + "/";
            this.mCoroutineService = coroutineService;
            this.mCurrentAssetBundleCacheVersion = assetBundleCacheVersion;
            this.mUseAssetBundleCaching = useAssetBundleCaching;
        }

        public void LoadTexture(string path, Action<Interfaces.Utilities.LoadResult<Texture2D>> callback) {
            var www = new WWW(this.GetUrl(path));
            this.mCoroutineService.StartCoroutine(LoadCoroutine(www, callback, w => w.texture));
        }

        public IRemoteFileLoaderProgress LoadAssetBundle(string path, Action<Interfaces.Utilities.LoadResult<AssetBundle>> callback) {
            var version = this.GetVersion();
            var url = this.GetUrl(path);

            Debug.Log(string.Format("RemoteFileLoader.LoadAssetBundle({0}): version {1}, useCaching: {2}", url, version, mUseAssetBundleCaching));

            // With caching on, the version from GetVersion decides whether a cached bundle is
            // reused; the returned progress object wraps this same WWW so callers can follow the
            // download.
            var www = this.mUseAssetBundleCaching ? WWW.LoadFromCacheOrDownload(url, version) : new WWW(url);
            this.mCoroutineService.StartCoroutine(LoadCoroutine(www, callback, w => w.assetBundle));
            return new RemoteFileLoaderProgress(www);
        }

        private int GetVersion() {
            if (Application.isEditor) {
                var now = DateTime.Now;
                // In the editor the version comes from the current time, so it changes every
                // second and a bundle cached under an earlier version is not matched; second 30,
                // minute 20, day 5, month 3 and a year one past 2013 give 30 + 2000 + 50000 + (3 +
                // 12) * 1000000 = 15052030, with hours left out.
                var version = now.Second + now.Minute * 100 + now.Day * 10000 + (now.Month + 12 * (now.Year - 2013)) * 1000000;

                return version;
            }

            return this.mCurrentAssetBundleCacheVersion;
        }

        public void LoadText(string path, Action<Interfaces.Utilities.LoadResult<string>> callback, float timeout) {
            var www = new WWW(this.GetUrl(path));
            this.mCoroutineService.StartCoroutine(LoadCoroutine(www, callback, w => w.text, timeout));
        }

        public void LoadText(string path, Action<Interfaces.Utilities.LoadResult<string>> callback) {
            var www = new WWW(this.GetUrl(path));
            this.mCoroutineService.StartCoroutine(LoadCoroutine(www, callback, w => w.text));
        }

        private string GetUrl(string path) {
            path = path.Replace('\\', '/');
            path = path.StartsWith("/") ? path.Substring(1) : path;

            return this.mBaseUrl + path;
        }


        private static IEnumerator LoadCoroutine<T>(WWW www, Action<Interfaces.Utilities.LoadResult<T>> callback, Func<WWW, T> converter) {
            // Yielding the WWW suspends the coroutine until the download finishes; a null error
            // means success and the converter extracts the texture, text or bundle.
            yield return www;
            callback(www.error == null ? new Interfaces.Utilities.LoadResult<T>(converter(www)) : Interfaces.Utilities.LoadResult<T>.CreateErrorResult(www.error));
        }

        private static IEnumerator LoadCoroutine<T>(WWW www, Action<Interfaces.Utilities.LoadResult<T>> callback, Func<WWW, T> converter, float timeOutDurationInSeconds) {
            var hasTimedOut = false;
            var timer = 0.0f;

            while (!www.isDone) {
                // Time.deltaTime is summed once per frame while the request is pending, so the
                // timeout counts frame time from the coroutine's first step.
                timer += Time.deltaTime;

                if (timer > timeOutDurationInSeconds) {
                    hasTimedOut = true;
                    break;
                }

                yield return null;
            }

            if (hasTimedOut) {
                callback(Interfaces.Utilities.LoadResult<T>.CreateErrorResult(string.Format("Ran into timeout loading resource at path: {0}", www.url)));

                // On timeout the callback gets an error naming the URL before the WWW is disposed,
                // which stops the pending request.
                www.Dispose();
            } else {
                if (www.isDone && (www.error == null)) {
                    var converted = converter(www);
                    callback(new Interfaces.Utilities.LoadResult<T>(converted));
                } else {
                    callback(Interfaces.Utilities.LoadResult<T>.CreateErrorResult(www.error));
                }
            }
        }
    }
}
