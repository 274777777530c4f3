using RENSAREN.UnityCommons;
using RENSAREN.UnityCommons.Utilities;

namespace RENSAREN.Client.RuntimePlatforms
{
    /// <summary>
    /// Creates the campaign game's runtime platform for the environment it runs in: the console
    /// platform on consoles, the desktop platform (the same, but able to quit) everywhere else.
    /// Both read their files through one streaming asset loader. The online client's factory of
    /// the same name is RENSAREN.Client.RuntimePlatformFactory.
    /// </summary>
    public class RuntimePlatformFactory
    {
        private readonly ICoroutineService mCoroutineService;
        private readonly IApplicationEnvironment mApplicationEnvironment;

        public RuntimePlatformFactory(ICoroutineService coroutineService, IApplicationEnvironment applicationEnvironment)
        {
            mCoroutineService = coroutineService;
            mApplicationEnvironment = applicationEnvironment;
        }

        public IRuntimePlatform CreatePlatform()
        {
            var streamingAssetFileLoader = new FileBasedStreamingAssetLoader(mCoroutineService);
            if (mApplicationEnvironment.IsConsole)
            {
                return new ConsolePlatform(mCoroutineService, streamingAssetFileLoader);
            }
            return new DesktopPlatform(mCoroutineService, streamingAssetFileLoader);
        }
    }
}
