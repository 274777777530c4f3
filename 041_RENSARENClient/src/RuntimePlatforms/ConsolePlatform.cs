/*
 * Console runtime platform built on the desktop base. The coroutine service and streaming asset
 * loader given at construction are wired into the configuration, level, localization and localized
 * asset loaders it creates. Quitting is not supported: the game cannot be closed from here, and a
 * quit request only logs an error.
 */
using RENSAREN.Client.Mission;
using RENSAREN.Client.ResourceLoading;
using RENSAREN.Core.Compatibility.Coverage;
using RENSAREN.Core.Compatibility.Logging;
using RENSAREN.UnityCommons;
using RENSAREN.UnityCommons.ResourceLoading;
using RENSAREN.UnityCommons.Utilities;
using LocalResourceLoader = RENSAREN.UnityCommons.ResourceLoading.LocalResourceLoader;

namespace RENSAREN.Client.RuntimePlatforms
{
    [IgnoreForCoverage]
    public class ConsolePlatform : ADesktopPlatform
    {
        private readonly ICoroutineService mCoroutineService;
        private readonly IStreamingAssetFileLoader mStreamingAssetFileLoader;
        public override ICoroutineService CoroutineService { get { return mCoroutineService; }}
        /// <summary>
        /// Always false, so callers that check it before calling QuitGame never reach the
        /// logging-only implementation.
        /// </summary>
        public override bool CanQuitGame
        {
            get { return false; }
        }
        public override string Platform
        {
            get { return AnApplicationEnvironment.Current.CurrentPlatform; }
        }

        public ConsolePlatform(ICoroutineService coroutineService, IStreamingAssetFileLoader streamingAssetFileLoader)
        {
            mCoroutineService = coroutineService;
            mStreamingAssetFileLoader = streamingAssetFileLoader;
        }

        public override IConfigurationLoader CreateConfigurationLoader()
        {
            // The client configuration is read as text through LocalResourceLoader from a fixed
            // resource path; the last argument to the configuration loader is null.
            var loadingStrategy = new ConfigloadingStrategy(new LocalResourceLoader(), "Mobile_Access_TMP/clientBaseConfig");
            return new DefaultConfigurationLoader(loadingStrategy, mStreamingAssetFileLoader, new FileExistenceChecker(), null);
        }

        public override ILevelLoader CreateLevelLoader()
        {
            // Level and localization loaders each get their own FileBasedStreamingAssetLoader, and
            // both share this platform's coroutine service.
            return new LevelLoader(this.mCoroutineService, new FileBasedStreamingAssetLoader(mCoroutineService), true);
        }

        public override ILocalizationLoader CreateLocalizationLoader(string language)
        {
            // Language files are looked up under localization/, so language "en" requests
            // localization/en.csv through UrlFormatter.Combine.
            return new LocalizationLoader(language, new FileBasedStreamingAssetLoader(mCoroutineService), "localization/");
        }

        public override void QuitGame()
        {
            Logger.Default.Error("Cann't quit game on this platform");
        }

        public override ILocalizedAssetsProvider CreateLocalizedAssetsProvider(string language)
        {
            // Three sources are combined: language-specific asset bundles read through the
            // streaming asset loader, a localized resource loader, and LocalResourceLoader for
            // non-localized resources.
            var localizedBundleResourceLoader = new LocalizedResourceAssetBundleLoader(mStreamingAssetFileLoader, language);
            var localizedResourceLoader = new LocalizedLocalizedAssetBundleResourceLoader();
            var nonLocalizedResourceLoader = new LocalResourceLoader();
            return new LocalizedAssetsProvider(localizedBundleResourceLoader, localizedResourceLoader, nonLocalizedResourceLoader);
        }
    }
}
