/*
 * Supplies localized assets from two sources: an optional plain resource loader and a loader that
 * reads from localized asset bundles. LoadCommonAssetsAssetBundle fetches the shared bundle
 * through LocalizedResourceAssetBundleLoader and, once it has loaded, registers it with the bundle
 * resource loader. Bundle-backed lookups can therefore use the common bundle only after that
 * promise completes. Audio clips are looked up in the plain loader first.
 */
using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.Core.Unity.Interfaces;
using RENSAREN.UnityCommons.Wrapper;
using IAssetBundle = RENSAREN.UnityCommons.Wrapper.IAssetBundle;

namespace RENSAREN.UnityCommons.ResourceLoading
{
    public class LocalizedAssetsProvider : ILocalizedAssetsProvider
    {
        private const string COMMON_ASSET_BUNDLE_NAME = "CommonAssets";
        private readonly ILocalizedAssetBundleResourceLoader mLocalizedAssetBundleResourceLoader;
        private readonly LocalizedResourceAssetBundleLoader mLocalizedResourceAssetBundleLoader;
        private readonly IResourceLoader mResourceLoader;

        public LocalizedAssetsProvider(LocalizedResourceAssetBundleLoader localizedResourceAssetBundleLoader,
            ILocalizedAssetBundleResourceLoader localizedAssetBundleResourceLoader, IResourceLoader resourceLoader = null )
        {
            mLocalizedResourceAssetBundleLoader = localizedResourceAssetBundleLoader;
            mLocalizedAssetBundleResourceLoader = localizedAssetBundleResourceLoader;
            // May be null; LoadAudioClip then goes straight to the bundle loader.
            mResourceLoader = resourceLoader;
        }

        public IPromise<Nothing> LoadCommonAssetsAssetBundle()
        {
            return mLocalizedResourceAssetBundleLoader.LoadAssetBundle( COMMON_ASSET_BUNDLE_NAME )
                .ForwardToNothing( OnCommonAssetBundleLoaded );
        }

        /// <summary>
        /// Runs when the bundle promise succeeds. Registering the bundle here is what makes it
        /// available to mLocalizedAssetBundleResourceLoader.
        /// </summary>
        private void OnCommonAssetBundleLoaded( IAssetBundle assetBundle)
        {
            mLocalizedAssetBundleResourceLoader.SetCommonAssetBundle( assetBundle );
        }

        /// <summary>
        /// Clips found by the plain loader take precedence. If it returns null, or there is no
        /// plain loader, the call falls through to the bundle loader, whose result is returned as
        /// is, even if null.
        /// </summary>
        public IAudioClip LoadAudioClip(string path)
        {
            if ( mResourceLoader != null )
            {
                IAudioClip audioClip = mResourceLoader.LoadAudioClip( path );
                if ( audioClip != null )
                {
                    return audioClip;
                }
            }
            return mLocalizedAssetBundleResourceLoader.LoadAudioClip( path );
        }
    }
}
