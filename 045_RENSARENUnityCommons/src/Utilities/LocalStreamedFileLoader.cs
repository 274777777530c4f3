/*
 * Loads text, asset bundles and textures with Unity's WWW from URLs built from a base URL plus a
 * relative path. Each request runs as a coroutine through the injected coroutine service, which
 * waits for the download and then reports a LoadResult to the callback. Asset bundle loads also
 * return a progress object that wraps the same request.
 */
using System;
using System.Collections;
using RENSAREN.UnityCommons.Interfaces;
using RENSAREN.UnityCommons.Interfaces.Utilities;
using UnityEngine;

namespace RENSAREN.UnityCommons.Utilities
{
    public class LocalStreamedFileLoader : IRemoteFileLoader, IFileLoader
    {
        private readonly String mBaseUrl;
        private readonly Interfaces.ICoroutineService mCoroutineService;

        public LocalStreamedFileLoader(String baseUrl, Interfaces.ICoroutineService coroutineService)
        {
            this.mBaseUrl = baseUrl;
            this.mCoroutineService = coroutineService;
        }

        public void LoadText(string path, Action<Interfaces.Utilities.LoadResult<string>> callback)
        {
            var request = new WWW(GetUrl(path));

            mCoroutineService.StartCoroutine(LoadCoroutine(
                request,
                callback,
                www => www.text));
        }

        public void LoadText(string path, Action<Interfaces.Utilities.LoadResult<string>> callback, float timeout)
        {
            LoadText(path, callback);
        }

        public IRemoteFileLoaderProgress LoadAssetBundle(string path, Action<Interfaces.Utilities.LoadResult<AssetBundle>> callback)
        {
            var request = new WWW(GetUrl(path));

            mCoroutineService.StartCoroutine(LoadCoroutine(
                request,
                callback,
                www => www.assetBundle));

            
            // Wraps the same WWW the coroutine waits on, so the caller can poll it while the load
            // runs.
            return new RemoteFileLoaderProgress(request);
        }

        public void LoadTexture(string path, Action<Interfaces.Utilities.LoadResult<Texture2D>> callback)
        {
            var request = new WWW(GetUrl(path));

            mCoroutineService.StartCoroutine(LoadCoroutine(
                request,
                callback,
                www => www.texture));
        }

        private string GetUrl(string path)
        {
            path = path.Replace('\\', '/');
            path = path.StartsWith("/") ? path.Substring(1) : path;

            return String.Format(String.Format("{0}/{1}", mBaseUrl, path));
        }

        /// <summary>
        /// Yielding the WWW resumes the coroutine once the download is done. A null error gives a
        /// result holding the converted value; otherwise an error result, and the converter is not
        /// called. The three overloads differ only in the result type.
        /// </summary>
        private static IEnumerator LoadCoroutine(WWW www, Action<Interfaces.Utilities.LoadResult<string>> callback, Func<WWW, String> converter)
        {
            yield return www;
            callback((www.error == null) ? new Interfaces.Utilities.LoadResult<string>(converter(www)) : Interfaces.Utilities.LoadResult<string>.CreateErrorResult(www.error));
        }

        private static IEnumerator LoadCoroutine(WWW www, Action<Interfaces.Utilities.LoadResult<AssetBundle>> callback, Func<WWW, AssetBundle> converter)
        {
            yield return www;
            callback((www.error == null) ? new Interfaces.Utilities.LoadResult<AssetBundle>(converter(www)) : Interfaces.Utilities.LoadResult<AssetBundle>.CreateErrorResult(www.error));
        }

        private static IEnumerator LoadCoroutine(WWW www, Action<Interfaces.Utilities.LoadResult<Texture2D>> callback, Func<WWW, Texture2D> converter)
        {
            yield return www;
            callback((www.error == null) ? new Interfaces.Utilities.LoadResult<Texture2D>(converter(www)) : Interfaces.Utilities.LoadResult<Texture2D>.CreateErrorResult(www.error));
        }
    }
}
