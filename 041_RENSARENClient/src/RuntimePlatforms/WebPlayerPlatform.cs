/*
 * Supplies the web player's implementations of the runtime platform services: fixed capability
 * flags, file, configuration, localization and level loaders, input and camera controllers, and
 * the account-system login manager. The constructor captures a coroutine service, a remote base
 * URL and an APlay containment, which the factory methods share. OnConfigurationLoaded stores the
 * base configuration, and LocalizationLoader and Configuration read it, so they must only be used
 * after that call. Tracking is created lazily once and reused, also by CreateLoginManager, while
 * the loader getters and most Create methods construct fresh objects on each call.
 */
using TormeTo;
using Dalvevio.AccountSystem.Client;
using Dalvevio.Core.Unity.Interfaces;
using Dalvevio.ChatAndFriends.Client;
using Dalvevio.Matchmaking.Client;
using Dalvevio.Shop.Clients.Game;
using Dalvevio.Shop.Unity;
using Dalvevio.Unity;
using Dalvevio.Unity.AudioController;
using Dalvevio.Unity.Timelines;
using Dalvevio.Unity.Facebook.Core;
using RENSAREN.Client.AccountSystem;
using RENSAREN.Client.Configuration;
using RENSAREN.Client.DataMining;
using RENSAREN.Client.GamingPlatform;
using RENSAREN.Client.Interfaces;
using RENSAREN.Client.Interfaces.PushNotifications;
using RENSAREN.Client.Interfaces.APlayLibraries.Containment;
using RENSAREN.Client.Interfaces.Configuration;
using RENSAREN.Client.Interfaces.DataMining;
using RENSAREN.Client.Interfaces.GamingPlatform;
using RENSAREN.Client.Interfaces.Instrumentations;
using RENSAREN.Client.Interfaces.Metagameplay.HardCurrency;
using RENSAREN.Client.Interfaces.Mission;
using RENSAREN.Client.Interfaces.ResourceLoading;
using RENSAREN.Client.Interfaces.RuntimePlatforms;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.Visualization.Picker;
using RENSAREN.Client.Localization;
using RENSAREN.Client.Mission;
using RENSAREN.Client.ResourceLoading;
using RENSAREN.Client.UserInterface;
using RENSAREN.Client.Visualization.Picker;
using RENSAREN.Core.Compability.Logging;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Map;
using RENSAREN.UnityCommons.Interfaces;
using RENSAREN.UnityCommons.Interfaces.Input;
using RENSAREN.UnityCommons.Interfaces.Utilities;
using RENSAREN.UnityCommons.Interfaces.Visualization.Camera;
using RENSAREN.UnityCommons.Interfaces.Visualization.Camera.Unity;
using RENSAREN.UnityCommons.Utilities;
using RENSAREN.UnityCommons.Visualization.Camera;
using RENSAREN.UnityCommons.Visualization.Utilities;
using BaseConfiguration = RENSAREN.Client.Interfaces.Configuration.BaseConfiguration;
using IConfigurationLoader = RENSAREN.Client.Interfaces.ResourceLoading.IConfigurationLoader;
using IConsoleInputMapping = RENSAREN.Client.Interfaces.UserInterface.IConsoleInputMapping;
using ILevelLoader = RENSAREN.Client.Interfaces.Mission.ILevelLoader;
using ICoroutineService = RENSAREN.UnityCommons.Interfaces.ICoroutineService;

namespace RENSAREN.Client.RuntimePlatforms
{
    public class WebPlayerPlatform : Interfaces.RuntimePlatforms.IRuntimePlatform
    {
        #region Private variables

        /// <summary>
        /// Passed to the streamed and remote file loaders and to the level loader that this class
        /// creates.
        /// </summary>
        private readonly ICoroutineService mCoroutineService;

        /// <summary>
        /// Base URL for the second remote loader in CreateConfigurationLoader and for the level
        /// loader's remote loader; the first configuration remote loader uses an empty base URL
        /// instead.
        /// </summary>
        private readonly string mRemoteFileLoaderBaseUrl;

        /// <summary>
        /// Handed only to the AccountSystemServiceAdapter built in CreateLoginManager.
        /// </summary>
        private readonly IAPlayContainment mAPlayContainment;

        /// <summary>
        /// Stays null until OnConfigurationLoaded runs. LocalizationLoader reads DefaultLanguage
        /// from it, and Configuration passes it to ConfigurationAssembly.
        /// </summary>
        private BaseConfiguration mBaseConfiguration;
        /// <summary>
        /// Backing field for Tracking; it stays null until Tracking is first read.
        /// </summary>
        private IPlatformSpecificDatamining mTracking;

        #endregion

        #region Constructors

        /// <summary>
        /// The constructor only stores the three dependencies; no loading or configuration happens
        /// until the factory methods and OnConfigurationLoaded are called.
        /// </summary>
        public WebPlayerPlatform(
            ICoroutineService coroutineService,
            string remoteFileLoaderBaseUrl,
            IAPlayContainment aPlayContainment)
        {
            mCoroutineService = coroutineService;
            mRemoteFileLoaderBaseUrl = remoteFileLoaderBaseUrl;
            mAPlayContainment = aPlayContainment;
        }

        #endregion

        #region IRuntimePlatform implementation

        /// <summary>
        /// Always false here, in line with OpenRateTheGameDialogue, which only logs a warning.
        /// </summary>
        public bool IsRateDialogueEnabled
        {
            get { return false; }
        }

        public bool IsMobile
        {
            get { return false; }
        }

        public IPlatformSpecificDatamining Tracking
        {
            get
            {
                // The first read creates a NullDatamining and stores it, and later reads return
                // that same instance, so CreateLoginManager and every other caller share one
                // tracking object.
                return mTracking ??
                       (mTracking = new NullDatamining());
            }
        }

        public Dalvevio.Unity.LocalizationManagment.ILocalizationLoader LocalizationLoader
        {
            get
            {
                // Throws NullReferenceException if read before OnConfigurationLoaded, because
                // mBaseConfiguration is still null at that point.
                var language = new ConfigurationLocalizationChooser(mBaseConfiguration.DefaultLanguage);

                // Localization files are streamed from the StreamingAssets/localization folder
                // through the shared coroutine service.
                var fileLoader = new LocalStreamedFileLoader("StreamingAssets/localization", mCoroutineService);

                return new RuntimeLocalizationLoader(language, fileLoader);
            }
        }

        public string Configuration
        {
            get
            {
                // Each read builds a new ConfigurationAssembly from the stored configuration, the
                // language currently set on the LocalizationManager singleton and the fixed
                // platform name Webplayer, and returns its ParseInfo string. The result therefore
                // reflects the localization state at the moment of the read.
                return new ConfigurationAssembly(
                    mBaseConfiguration,
                    Dalvevio.Unity.LocalizationManagment.LocalizationManager.Instance.Language,
                    "Webplayer").ParseInfo();
            }
        }

        public IRemoteFileLoader StreamingAssetLoader
        {
            get
            {
                // Every read returns a new loader rooted at StreamingAssets.
                return new LocalStreamedFileLoader("StreamingAssets", mCoroutineService);
            }
        }

        public bool UseAssetBundleCaching
        {
            // Passed as the caching flag to every RemoteFileLoader this class builds.
            get { return true; }
        }

        public IConfigurationLoader CreateConfigurationLoader()
        {
            // Combines a resource path and a local file loader with two remote loaders and the
            // clientBaseConfig.xml file name. The first remote loader has an empty base URL and
            // the second uses the configured one. Both pass 0 in the position where
            // CreateLevelLoader passes baseConfiguration.BuildNumber.
            return new ResourceLoading.DefaultConfigurationLoader(
                "Mobile_Access_TMP/clientBaseConfig",
                new LocalFileLoader(),
                new RemoteFileLoader(string.Empty, mCoroutineService, 0, UseAssetBundleCaching),
                "clientBaseConfig.xml",
                new RemoteFileLoader(mRemoteFileLoaderBaseUrl, mCoroutineService, 0, UseAssetBundleCaching));
        }

        public ILevelLoader CreateLevelLoader(BaseConfiguration baseConfiguration)
        {
            // Uses the baseConfiguration argument rather than the stored field, so it works before
            // OnConfigurationLoaded. The argument must be non-null, because BuildNumber is read
            // from it.
            return new Mission.LevelLoader(
                mCoroutineService,
                new RemoteFileLoader(
                    mRemoteFileLoaderBaseUrl,
                    mCoroutineService,
                    baseConfiguration.BuildNumber,
                    UseAssetBundleCaching));
        }

        public IConsoleInputMapping CreateConsoleInputMapping(
            IInputController inputController,
            Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicRoot logicRoot)
        {
            return new DefaultConsoleInputMapping(inputController);
        }

        public IInputMapping CreateInputMapping(IInputController inputController)
        {
            return new DefaultInputMapping(inputController);
        }

        public ICellDragController CreateCellDragController(
            IInputMapping inputMapping,
            IUnityCameraController cameraController,
            ICameraControllerModule borderScrollingModule,
            IRuntimeGrid runtimeGrid,
            Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicRoot logicRoot)
        {
            // The drag controller projects input onto the camera plane and is registered with
            // inputMapping for cell drags before it is wrapped together with the grid, the
            // border-scrolling module and the logic root.
            var dragController = new DragController(new DefaultCameraPlaneProjection(cameraController));
            dragController.RegisterCellDrag(inputMapping);

            return new DefaultCellDragController(dragController, runtimeGrid, borderScrollingModule, logicRoot);
        }

        public ISkillCameraController CreateSkillCameraController(
            IUnityCameraController camera,
            ICameraControllerModule cameraInputModule,
            IRuntimeGrid grid)
        {
            return new DefaultSkillCameraController(camera, grid);
        }

        public IInputController CreateInputController(BaseConfiguration configuration)
        {
            return DefaultInputControllerFactory.CreateInputController();
        }

        public void OnConfigurationLoaded(BaseConfiguration baseConfiguration)
        {
            // The configuration is stored before the caching check, so the getters that read
            // mBaseConfiguration work even when Caching is null.
            mBaseConfiguration = baseConfiguration;

            // Caching setup is optional: a null Caching section creates no wrapper. Otherwise each
            // call creates and initializes a new WebplayerCachingWrapper, which is not kept
            // afterwards.
            if (baseConfiguration.Caching != null)
            {
                WebplayerCachingWrapper cachingWrapper = new WebplayerCachingWrapper(baseConfiguration.Caching);
                cachingWrapper.Initialize();
            }
        }

        public IInAppPurchaseServiceProvider CreateInAppPurchaseServiceProvider(IAccountSystemCommunication accountSystem)
        {
            // Returns null, so callers must cope with having no in-app purchase provider on the
            // web player.
            return null;
        }

        public void OpenRateTheGameDialogue()
        {
            Logger.Warning("Trying to open rate the game dialogue on WebPlayer platform!");
        }

        public void QuitOrReloadGame()
        {
            // Application.ExternalCall invokes the JavaScript function named reload in the page
            // hosting the player, so this reloads the game rather than quitting it.
            UnityEngine.Application.ExternalCall("reload");
        }

        public IAccountSystemCommunication CreateLoginManager(
            IAccountSystemService accountSystemService,
            IGamingPlatformDataProvider gamingPlatformDataProvider,
            BaseConfiguration baseConfiguration,
            IFacebookProvider facebookProvider,
            IInstrumentation instrumentation)
        {
            // The adapter gets web player defaults: a DefaultDataProvider, a PlayerPrefs-based
            // device identifier constructed with WebPlayer, an empty session callback and a
            // PushNotificationNullClient. It also receives the given Facebook provider, the lazily
            // created Tracking and the instrumentation.
            var loginManager = new AccountSystemServiceAdapter(
                accountSystemService,
                mAPlayContainment,
                new DefaultDataProvider(),
                new UnityPlayerPrefsDeviceIdentifier("WebPlayer"),
                session => { },
                new PushNotificationNullClient(),
                facebookProvider,
                Tracking,
                instrumentation);

            return loginManager;
        }

        public IMousePositionTracker CreateMousePositionTracker(IInputMapping inputMapping, IUnityCameraController cameraController, IGridCoordinateMapper gridCoordinateMapper)
        {
            // Each tracker gets its own DefaultCameraPlaneProjection; positions are projected onto
            // the camera plane and mapped to grid coordinates by gridCoordinateMapper.
            return new DefaultMousePositionTracker(inputMapping, new DefaultCameraPlaneProjection(cameraController),
                                                   gridCoordinateMapper);
        }

        public bool IsAutoHeight
        {
            get { return false; }
        }

        #endregion
    }
}
