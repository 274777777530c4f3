/*
 * Picks a runtime platform implementation from the application environment flags and builds it
 * with the shared coroutine service and containment. iOS and Android get a streamed-file loader
 * over the streamed assets path plus a Pushwoosh bridge fetched at creation time. The web player,
 * standalone and fallback platforms instead get a base URL derived by dropping the last path
 * segment of the page URL or the data path.
 */
using System.Linq;
using RENSAREN.Client.Interfaces;
using RENSAREN.Client.Interfaces.APlayLibraries.Containment;
using RENSAREN.Client.Interfaces.ResourceLoading;
using RENSAREN.Client.Interfaces.RuntimePlatforms;
using RENSAREN.Client.RuntimePlatforms;
using RENSAREN.UnityCommons.Interfaces;
using RENSAREN.UnityCommons.Utilities;
using IRuntimePlatform = RENSAREN.Client.Interfaces.RuntimePlatforms.IRuntimePlatform;

namespace RENSAREN.Client
{
    /// <summary>
    /// Factory creating instances of the runtime platform interface specific for the game client.
    /// </summary>
    public class RuntimePlatformFactory
    {
        private readonly IApplicationEnvironment mApplicationEnvironment;
        private readonly ICoroutineService mCoroutineService;
        private readonly IAPlayContainment mAPlayContainment;
        private readonly IPushwooshBridgeGetter mPushwooshBridgeGetter;

        /// <param name="applicationEnvironment">Application environment</param>
        public RuntimePlatformFactory(IApplicationEnvironment applicationEnvironment, ICoroutineService coroutineService, IAPlayContainment aPlayContainment, IPushwooshBridgeGetter pushwooshBridgeGetter)
        {
            mPushwooshBridgeGetter = pushwooshBridgeGetter;
            mApplicationEnvironment = applicationEnvironment;
            mCoroutineService = coroutineService;
            mAPlayContainment = aPlayContainment;
        }

        /// <summary>
        /// Instantiates a runtime platform
        /// </summary>
        /// <returns>Runtime platform instance</returns>
        public IRuntimePlatform CreatePlatform()
        {
            // Flags are tested in this order and the first true one wins; if none is set, the
            // generic Unity platform is used.
            if (mApplicationEnvironment.IsIOS) return CreateIOSPlatform();
            else if (mApplicationEnvironment.IsAndroid) return CreateAndroidPlatform();
            else if (mApplicationEnvironment.IsStandalone) return CreateStandalonePlatform();
            else if (mApplicationEnvironment.IsWebPlayer) return CreateWebPlayerPlatform();
            else return CreateUnityPlatform();
        }

        private IRuntimePlatform CreateIOSPlatform()
        {
            return new IOSPlatform(mCoroutineService, mAPlayContainment, new LocalStreamedFileLoader("file:///" + mApplicationEnvironment.StreamedAssetsPath, mCoroutineService), mPushwooshBridgeGetter.GetPushwooshBridge());
        }

        private IRuntimePlatform CreateAndroidPlatform()
        {
            return new AndroidPlatform(mCoroutineService, mAPlayContainment, new LocalStreamedFileLoader(mApplicationEnvironment.StreamedAssetsPath, mCoroutineService), mPushwooshBridgeGetter.GetPushwooshBridge());
        }

        private IRuntimePlatform CreateWebPlayerPlatform()
        {
            var baseUrl = GetBaseUrl(mApplicationEnvironment.AbsoluteURL);
            return new WebPlayerPlatform(mCoroutineService, baseUrl, mAPlayContainment);
        }

        private IRuntimePlatform CreateUnityPlatform()
        {
            var dataPath = mApplicationEnvironment.DataPath;
            if(mApplicationEnvironment.IsPlaying) dataPath = "file:///" + dataPath;
            var baseUrl = GetBaseUrl(dataPath);
            return new UnityRuntimePlatform(mCoroutineService, baseUrl, mAPlayContainment);
        }

        private IRuntimePlatform CreateStandalonePlatform()
        {
            var dataPath = mApplicationEnvironment.DataPath;
            if (mApplicationEnvironment.IsPlaying) dataPath = "file:///" + dataPath;
            var baseUrl = GetBaseUrl(dataPath);
            return new StandalonePlatform(mCoroutineService, baseUrl, mAPlayContainment);
        }

        private static string GetBaseUrl(string url)
        {
            var urlSplit = url.Split(new[] { "/" }, System.StringSplitOptions.None);
            urlSplit = urlSplit.Take(urlSplit.Length - 1).ToArray();
            return string.Join("/", urlSplit);
        }
    }
}
