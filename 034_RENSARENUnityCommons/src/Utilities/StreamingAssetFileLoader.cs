using System;
using System.Collections;
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Networking;
using RENSAREN.Core.Compatibility.Coverage;
using RENSAREN.UnityCommons.Wrapper;
using RENSAREN.Core.Compatibility.Logging;
using UnityEngine;
using Logger = RENSAREN.Core.Compatibility.Logging.Logger;
using Object = UnityEngine.Object;

namespace RENSAREN.UnityCommons.Utilities
{
    [IgnoreForCoverage]
    public class StreamingAssetFileLoader : IStreamingAssetFileLoader
    {
        private readonly ICoroutineService mCoroutineService;

        /// <summary>
        /// Keyed by the path as passed to LoadAssetBundle, not by the final URL; an entry is added
        /// only after a successful download.
        /// </summary>
        private readonly Dictionary<string, IAssetBundle> mLoadedAssetBundles = new Dictionary<string, IAssetBundle>();

        #region constructor

        public StreamingAssetFileLoader(ICoroutineService coroutineService)
        {
            mCoroutineService = coroutineService;
        }
        
        #endregion

        #region public methods

        public void LoadAssetBundle(string path, Action<LoadResult<IAssetBundle>> callback)
        {
            if (mLoadedAssetBundles.ContainsKey(path))
            {
                // The previous bundle for this path is unloaded and forgotten before the new
                // download starts, so at most one bundle per path is tracked.
                mLoadedAssetBundles[path].Unload(true);
                mLoadedAssetBundles.Remove(path);
            }
            var url = UrlFormatter.Combine(Application.streamingAssetsPath, path);
            if (!url.Contains("://"))
            {
                url = "file://" + url;
            }

            // EscapeUriString encodes characters such as spaces, so "my file.txt" becomes
            // "my%20file.txt".
            url = Uri.EscapeUriString(url);
            var www = new WWW(url);
            mCoroutineService.StartCoroutine(LoadAssetBundle(www, callback, bundle => CreateWrapper(path, www)));
        }

        /// <summary>
        /// Create a wrapper with "overloaded" constructor (static) method called by LoadAssetBundle()
        /// </summary>
        private AssetBundleWrapper CreateWrapper(string path, WWW www)
        {
            var assetBundleWrapper = new AssetBundleWrapper(www.assetBundle, path);
            mLoadedAssetBundles.Add(path, assetBundleWrapper);
            return assetBundleWrapper;
        }

        /// <summary>
        /// Time-based version number to bypass caching
        /// </summary>
        /// <returns></returns>
        private static int GetVersion()
        {
            var now = DateTime.Now;
            var version = now.Second + now.Minute * 100 + now.Day * 10000 + ((now.Month + 12 * (now.Year - 2013)) * 1000000);
            Logger.Default.Info("Asset version: {0}", version);
            return version;
        }

        public void LoadText(string path, Action<LoadResult<string>> callback)
        {
            Core.Compatibility.Logging.Logger.Default.Info("Loading textfile '{0}'", path);
            string url;
            if (!path.Contains("http://") && !path.Contains("file://"))
            {
                url = UrlFormatter.Combine(Application.streamingAssetsPath,path);
                Core.Compatibility.Logging.Logger.Default.Info("Application.streamingAssetPaths {0}", Application.streamingAssetsPath);
                if (!url.Contains("://"))
                {
                    url = "file://" + url;
                }
            }
            else
            {
                url = path;
            }
            url = Uri.EscapeUriString(url);
            Core.Compatibility.Logging.Logger.Default.Info("Starting download from {0}", url);
            var www = new WWW(url);
            mCoroutineService.StartCoroutine(LoadCoroutine(www, callback, w => w.text));
        }

        public void LoadBinary(string path, Action<LoadResult<byte[]>> callback)
        {
            Core.Compatibility.Logging.Logger.Default.Info("Loading textfile '{0}'", path);
            string url;
            if (!path.Contains("http://") && !path.Contains("file://"))
            {
                url = UrlFormatter.Combine(Application.streamingAssetsPath, path);
                if (!url.Contains("://"))
                {
                    url = "file://" + url;
                }
            }
            else
            {
                url = path;
            }

            url = Uri.EscapeUriString(url);
            RENSAREN.Core.Compatibility.Logging.Logger.Debug.Info("Starting download from {0}", url);
            var www = new WWW(url);
            mCoroutineService.StartCoroutine(LoadCoroutine(www, callback, w => w.bytes));
        }
        #endregion

        #region private class methods

        private static IEnumerator LoadCoroutine<T>(WWW www, Action<LoadResult<T>> callback, Func<WWW, T> converter)
        {
            // Yielding the WWW suspends the coroutine until the download finishes; an empty error
            // string means success, and the converter then turns the response into the result.
            yield return www;
            callback(string.IsNullOrEmpty(www.error) ? new LoadResult<T>(converter(www)) : LoadResult<T>.CreateErrorResult(www.error));
        }

        private static IEnumerator LoadAssetBundle(WWW www, Action<LoadResult<IAssetBundle>> callback,
            Func<WWW, IAssetBundle> converter)
        {
            yield return www;
            // A download without error still yields an error result when the response holds no
            // asset bundle.
            callback(string.IsNullOrEmpty(www.error)
                ? CheckAssetBundleAndCreateResult(www, converter)
                : LoadResult<IAssetBundle>.CreateErrorResult(www.error));
        }

        private static LoadResult<IAssetBundle> CheckAssetBundleAndCreateResult(WWW www, Func<WWW, IAssetBundle> converter)
        {
            return www.assetBundle != null
                ? new LoadResult<IAssetBundle>(converter(www))
                : LoadResult<IAssetBundle>.CreateErrorResult(string.Format("The asset bundle at url {0} was null",
                    www.url));
        }
        #endregion
    }
}
