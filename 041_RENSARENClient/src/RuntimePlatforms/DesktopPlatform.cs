using RENSAREN.Client.Mission;
using RENSAREN.Client.ResourceLoading;
using RENSAREN.Core.Compatibility.Coverage;
using RENSAREN.UnityCommons;
using RENSAREN.UnityCommons.ResourceLoading;
using RENSAREN.UnityCommons.Utilities;
using LocalResourceLoader = RENSAREN.UnityCommons.ResourceLoading.LocalResourceLoader;

namespace RENSAREN.Client.RuntimePlatforms
{
    /// <summary>
    /// The desktop runtime platform (Windows, macOS, Linux and the editor): reads the bundled
    /// configuration from the resources and levels, localization and localized assets from the
    /// streaming assets, and quits through the application. Takes its platform name from the
    /// running environment.
    /// </summary>
    [IgnoreForCoverage]
    public class DesktopPlatform : ADesktopPlatform
    {
        private readonly ICoroutineService mCoroutineService;
        private readonly IStreamingAssetFileLoader mStreamingAssetFileLoader;
        public override ICoroutineService CoroutineService { get { return mCoroutineService; } }
        public override bool CanQuitGame { get { return true; } }
        public override string Platform
        {
            get { return AnApplicationEnvironment.Current.CurrentPlatform; }
        }

        public DesktopPlatform(ICoroutineService coroutineService, IStreamingAssetFileLoader streamingAssetFileLoader)
        {
            mCoroutineService = coroutineService;
            mStreamingAssetFileLoader = streamingAssetFileLoader;
        }

        public override IConfigurationLoader CreateConfigurationLoader()
        {
            // The base client config is read through LocalResourceLoader from this path.
            var loadingStrategy = new ConfigloadingStrategy(new LocalResourceLoader(), "Mobile_Access_TMP/clientBaseConfig");
            return new DefaultConfigurationLoader(loadingStrategy, mStreamingAssetFileLoader, new FileExistenceChecker(), null);
        }

        public override ILevelLoader CreateLevelLoader()
        {
            return new LevelLoader(mCoroutineService, mStreamingAssetFileLoader, true);
        }

        public override ILocalizationLoader CreateLocalizationLoader(string language)
        {
            return new LocalizationLoader(language, mStreamingAssetFileLoader, "localization/");
        }

        public override void QuitGame()
        {
            UnityEngine.Application.Quit();
        }

        public override ILocalizedAssetsProvider CreateLocalizedAssetsProvider(string language)
        {
            // Assets are looked up in the localized bundle, then in localized resources, then in
            // non-localized resources.
            return new LocalizedAssetsProvider(new LocalizedResourceAssetBundleLoader(mStreamingAssetFileLoader, language),
                new LocalizedLocalizedAssetBundleResourceLoader(), new LocalResourceLoader());
        }
    }
}
