/*
 * Extends text loading with callback-based loading of asset bundles and raw bytes, each result
 * wrapped in LoadResult.
 */
using RENSAREN.UnityCommons.Wrapper;

namespace RENSAREN.UnityCommons.Utilities
{
    public interface IStreamingAssetFileLoader : IResourceLoader
    {
        void LoadAssetBundle(string path, System.Action<LoadResult<IAssetBundle>> callback);

        void LoadBinary(string path, System.Action<LoadResult<byte[]>> callback);
    }
}
