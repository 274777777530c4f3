/*
 * Loads text, audio, textures, raw bytes and asset bundles through Unity's WWW, and loads scenes
 * asynchronously, reporting each result to a callback. Each WWW-based Load method creates the
 * request and starts a coroutine on this component. That coroutine yields until the request
 * finishes, then calls back, passing null in place of the result on error. The level loaders work
 * the same way with async scene loads. It also builds file URLs relative to where the player runs.
 */
using System;
using System.Collections;
using System.IO;
using Dalvevio.Unity.Interfaces.Utilities;
using UnityEngine;

namespace Dalvevio.Unity.Implementations.Utilities
{
    public class WWWLoader : MonoBehaviour, IWWWLoader
    {
        /// <summary>
        /// Yielding the WWW suspends the coroutine until the download finishes. The callback then
        /// gets the text, or null when error is set.
        /// </summary>
        private static IEnumerator WaitForTextLoad(WWW www, Action<string> callBack)
        {
            yield return www;
            callBack(www.error == null ? www.text : null);
        }

        private IEnumerator WaitForSoundFileLoad(WWW www, Action<AudioClip> callback)
        {
            yield return www;
            // GetAudioClip(false) requests a 2D clip. On error the callback receives null instead.
            callback(www.error == null ? www.GetAudioClip(false) : null);
        }

        private IEnumerator WaitForTextureFileLoad(WWW www, Action<Texture2D> callback)
        {
            yield return www;
            // Texture failures are logged before the callback receives null.
            if (www.error != null)
            {
                Debug.LogError(www.error);
            }
            callback(www.error == null ? www.texture : null);
        }

        public void LoadText(string url, Action<string> callBack)
        {
            var www = new WWW(url);
            StartCoroutine(WaitForTextLoad(www, callBack));
        }

        public void LoadAssetBundle(string url, Action<string, AssetBundle> callBack)
        {
            var version = CreateVersion();
            // In the editor the version cache is bypassed. Elsewhere a download happens only when
            // no bundle with this version is cached.
            WWW download = Application.isEditor ? new WWW(url) : WWW.LoadFromCacheOrDownload(url, version);
            StartCoroutine(WaitForAssetBundleLoad(download, callBack));
        }

        private static int CreateVersion()
        {
            var time = DateTime.Now;
            // Packs local time, down to the hour, into one int, so the cache version changes every
            // hour. For example, month 11, day 7 and hour 9 add 110000 + 700 + 9 = 110709 to
            // year*1000000.
            var version = time.Year*1000000 + time.Month*10000 + time.Day*100 + time.Hour;
            return version;
        }

        public void LoadSoundFile(string url, Action<AudioClip> callback)
        {
            var www = new WWW(url);
            StartCoroutine(WaitForSoundFileLoad(www, callback));
        }

        public void LoadTextureFile(string url, Action<Texture2D> callback)
        {
            var www = new WWW(url);
            StartCoroutine(WaitForTextureFileLoad(www, callback));
        }

        public void LoadBinaryFile(string url, Action<byte[]> callback)
        {
            var www = new WWW(url);
            StartCoroutine(WaitForBinaryFileLoad(www, callback));
        }

        private IEnumerator WaitForBinaryFileLoad(WWW www, Action<byte[]> callback)
        {
            yield return www;
            // On error the callback gets null instead of the bytes, so callers have to handle null.
            if (!string.IsNullOrEmpty(www.error))
            {
                Debug.LogError(string.Format("Error loading file {0}: {1}", www.url, www.error));
                callback(null);
            }
            else
            {
                callback(www.bytes);
            }
        }

        private static IEnumerator WaitForAssetBundleLoad(WWW download, Action<string, AssetBundle> callBack)
        {
            yield return download;
            if (download.error != null)
            {
                Debug.LogError(download.error);
                callBack(null, null);
            }
            else
            {
                // The first callback argument is the URL's file name without its extension, so a
                // URL ending in menu.unity3d reports menu. On error both arguments are null.
                var item = Path.GetFileNameWithoutExtension(download.url);
                callBack(item, download.assetBundle);
            }
        }

        public void Dispose()
        {
            // Destroying the whole GameObject also stops the coroutines running on this component,
            // so pending loads never call back.
            DestroyImmediate(gameObject);
        }

        public string GetRelativePathForFile(string filename)
        {
            var location = "";
            filename = GetPathWithoutExtension(filename);

            if (Application.isWebPlayer)
            {
                location = Application.absoluteURL;
            }
            else
            {
                location = "file:///" + Application.dataPath;
            }

            var uri = new Uri(location);
            var segments = uri.Segments;
            return location.Replace(segments[segments.Length - 1], filename);
        }

        private static string GetPathWithoutExtension(string path)
        {
            // Only turns backslashes into forward slashes. The extension is kept.
            return path.Replace('\\', '/');
        }

        public void LoadLevelFromResources(string level, Action callBack)
        {
            StartCoroutine(WaitForLevelLoad(level, callBack));
        }

        public void LoadLevelFromResourcesAdditive(string level, Action callBack)
        {
            StartCoroutine(WaitForLevelLoadAdditive(level, callBack));
        }

        private static IEnumerator WaitForLevelLoad(string level, Action callBack)
        {
            var async = Application.LoadLevelAsync(level);
            yield return async;
            // The callback runs once the async load completes and is not null-checked.
            callBack();
        }

        private static IEnumerator WaitForLevelLoadAdditive(string level, Action callBack)
        {
            // Additive loading keeps the objects of the scenes already loaded.
            var async = Application.LoadLevelAdditiveAsync(level);
            yield return async;
            callBack();
        }
    }
}
