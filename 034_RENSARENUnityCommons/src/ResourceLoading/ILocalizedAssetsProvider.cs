/*
 * Loads audio clips by path, and loads the common assets bundle as a promise that yields no value.
 */
using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.Core.Unity.Interfaces;

namespace RENSAREN.UnityCommons.ResourceLoading
{
    public interface ILocalizedAssetsProvider
    {
        IAudioClip LoadAudioClip(string path);

        IPromise<Nothing> LoadCommonAssetsAssetBundle();
    }
}
