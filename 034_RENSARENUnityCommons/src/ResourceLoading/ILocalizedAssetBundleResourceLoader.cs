/*
 * A resource loader that uses a settable asset bundle and a separate common bundle. It names both
 * the ResourceLoading and the Utilities IResourceLoader, and the first of these already extends
 * the second.
 */
using RENSAREN.UnityCommons.Utilities;
using RENSAREN.UnityCommons.Wrapper;

namespace RENSAREN.UnityCommons.ResourceLoading
{
    public interface ILocalizedAssetBundleResourceLoader : IResourceLoader, RENSAREN.UnityCommons.Utilities.IResourceLoader
    {
        void SetAssetBundle(IAssetBundle assetBundle);

        void SetCommonAssetBundle(IAssetBundle assetBundle);
    }
}
