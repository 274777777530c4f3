using System.Collections;
using System.IO;
using RENSAREN.Core.Compatibility.Logging;
using Logger = RENSAREN.Core.Compatibility.Logging.Logger;
using RENSAREN.UnityCommons.Wrapper;
using UnityEngine;

namespace RENSAREN.UnityCommons.Utilities
{
    public class FileBasedStreamingAssetLoader : IStreamingAssetFileLoader, IResourceLoader
    {
        private readonly ICoroutineService mCoroutineService;
        private readonly StreamingAssetFileLoader mExternalLoader;

        public FileBasedStreamingAssetLoader(ICoroutineService coroutineService)
        {
            mCoroutineService = coroutineService;
            // The web loader shares this class's coroutine service.
            mExternalLoader = new StreamingAssetFileLoader(coroutineService);
        }

        public void LoadText(string path, System.Action<LoadResult<string>> callback)
        {
            Logger.Default.Info($"{nameof(FileBasedStreamingAssetLoader)}.{nameof(LoadText)}: {path}");
            if (IsWWWPath(path))
            {
                mExternalLoader.LoadText(path, callback);
                return;
            }

            LoadTextFromFile(path, callback);
        }

        public void LoadAssetBundle(string path, System.Action<LoadResult<IAssetBundle>> callback)
        {
            Logger.Default.Info($"{nameof(FileBasedStreamingAssetLoader)}.{nameof(LoadAssetBundle)}: {path}");
            if (IsWWWPath(path))
            {
                mExternalLoader.LoadAssetBundle(path, callback);
                return;
            }

            LoadAssetBundleFromFile(path, callback);
        }

        public void LoadBinary(string path, System.Action<LoadResult<byte[]>> callback)
        {
            Logger.Default.Info($"{nameof(FileBasedStreamingAssetLoader)}.{nameof(LoadBinary)}: {path}");
            if (IsWWWPath(path))
            {
                mExternalLoader.LoadBinary(path, callback);
                return;
            }

            LoadBinaryFromFile(path, callback);
        }

        private static bool IsWWWPath(string path)
        {
            // The check is case-sensitive, so an upper-case scheme is treated as a local file
            // path.
            return path.StartsWith("http://") || path.StartsWith("https://");
        }

        private static void LoadTextFromFile(string path, System.Action<LoadResult<string>> callback)
        {
            // If path is already absolute, Path.Combine returns it unchanged, so absolute paths
            // bypass the streaming assets folder.
            path = Path.Combine(Application.streamingAssetsPath, path);
            Logger.Default.Info($"{nameof(FileBasedStreamingAssetLoader)}.{nameof(LoadTextFromFile)}: {path}");
            try
            {
                var fileContent = File.ReadAllText(path);
                callback(new LoadResult<string>(fileContent));
            }
            catch (System.Exception ex)
            {
                // Any read failure, such as a missing file, is passed back as an error result
                // holding the exception text.
                callback(LoadResult<string>.CreateFromException(ex));
            }
        }

        private void LoadBinaryFromFile(string path, System.Action<LoadResult<byte[]>> callback)
        {
            path = Path.Combine(Application.streamingAssetsPath, path);
            Logger.Default.Info($"{nameof(FileBasedStreamingAssetLoader)}.{nameof(LoadBinaryFromFile)}: {path}");
            try
            {
                var fileContent = File.ReadAllBytes(path);
                callback(new LoadResult<byte[]>(fileContent));
            }
            catch (System.Exception ex)
            {
                callback(LoadResult<byte[]>.CreateFromException(ex));
            }
        }

        private void LoadAssetBundleFromFile(string path, System.Action<LoadResult<IAssetBundle>> callback)
        {
            path = Path.Combine(Application.streamingAssetsPath, path);
            Logger.Default.Info($"{nameof(FileBasedStreamingAssetLoader)}.{nameof(LoadAssetBundleFromFile)}: {path}");
            try
            {
                var fileContent = File.ReadAllBytes(path);
                // Only the file read is covered by the try; anything that goes wrong inside the
                // coroutine isn't turned into an error result here.
                mCoroutineService.StartCoroutine(CreateAssetBundle(callback, path, fileContent));
            }
            catch (System.Exception ex)
            {
                callback.Invoke(LoadResult<IAssetBundle>.CreateFromException(ex));
            }
        }

        private IEnumerator CreateAssetBundle(System.Action<LoadResult<IAssetBundle>> callback, string path, byte[] data)
        {
            var createRequest = AssetBundle.LoadFromMemoryAsync(data);
            yield return createRequest;
            // The wrapper keeps the full combined path.
            callback(new LoadResult<IAssetBundle>(new AssetBundleWrapper(createRequest.assetBundle, path)));
        }
    }
}
