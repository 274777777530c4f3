/*
 * Supplies the desktop build's platform services: loaders for configuration, levels, localization
 * and streaming assets, input and camera controllers, purchases and login. The host must call
 * OnConfigurationLoaded before reading Configuration or calling
 * CreateInAppPurchaseServiceProvider, because both read mBaseConfiguration.
 * CreateInAppPurchaseServiceProvider keeps a Steam provider in a field when the configured
 * platform maps to Steam. The session callback wired in CreateLoginManager later hands that
 * provider the Steam data provider. Rate dialogues, mobile mode, asset bundle caching and auto
 * height are all switched off.
 */
using System;
using Dalvevio.AccountSystem.Client;
using Dalvevio.Core.Compatibility;
using Dalvevio.Core.Unity.Interfaces;
using Dalvevio.Unity;
using Dalvevio.Unity.Facebook.Core;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.LocalizationManagment;
using RENSAREN.Client.AccountSystem;
using RENSAREN.Client.Interfaces.APlayLibraries.Containment;
using RENSAREN.Client.Configuration;
using RENSAREN.Client.DataMining;
using RENSAREN.Client.ExternalServices.InAppBillingSteam;
using RENSAREN.Client.GamingPlatform;
using RENSAREN.Client.Interfaces;
using RENSAREN.Client.Interfaces.Configuration;
using RENSAREN.Client.Interfaces.DataMining;
using RENSAREN.Client.Interfaces.GamingPlatform;
using RENSAREN.Client.Interfaces.Instrumentations;
using RENSAREN.Client.Interfaces.Metagameplay.HardCurrency;
using RENSAREN.Client.Interfaces.Mission;
using RENSAREN.Client.Interfaces.PushNotifications;
using RENSAREN.Client.Interfaces.ResourceLoading;
using RENSAREN.Client.Interfaces.RuntimePlatforms;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.Visualization.Picker;
using RENSAREN.Client.Localization;
using RENSAREN.Client.Metagameplay.HardCurrency;
using RENSAREN.Client.Mission;
using RENSAREN.Client.ResourceLoading;
using RENSAREN.Client.UserInterface;
using RENSAREN.Client.Visualization.Picker;
using RENSAREN.Core.Compability.Logging;
using RENSAREN.Core.Compability.Utilities;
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
    public class StandalonePlatform : Interfaces.RuntimePlatforms.IRuntimePlatform
    {
        private readonly ICoroutineService mCoroutineService;
        /// <summary>
        /// Base URL for the remote loaders built for configuration and levels.
        /// </summary>
        private readonly string mRemoteFileLoaderBaseUrl;
        private readonly IAPlayContainment mAPlayContainment;
        /// <summary>
        /// Null until OnConfigurationLoaded runs, and Configuration and
        /// CreateInAppPurchaseServiceProvider dereference it.
        /// </summary>
        private BaseConfiguration mBaseConfiguration;
        /// <summary>
        /// Set only when CreateInAppPurchaseServiceProvider chose Steam. OnAccountSessionReceived
        /// skips it while it is null.
        /// </summary>
        private SteamInAppPurchaseServiceProvider mSteamInAppPurchaseServiceProvider;
        /// <summary>
        /// Created lazily by Tracking, so the same NullDatamining is returned on later reads and
        /// passed to the login manager.
        /// </summary>
        private IPlatformSpecificDatamining mTracking;

        public StandalonePlatform(ICoroutineService coroutineService, string remoteFileLoaderBaseUrl, IAPlayContainment aPlayContainment)
        {
            mCoroutineService = coroutineService;
            mRemoteFileLoaderBaseUrl = remoteFileLoaderBaseUrl;
            mAPlayContainment = aPlayContainment;
        }

        public bool IsRateDialogueEnabled { get { return false; } }

        public bool IsMobile { get { return false; } }

        public IPlatformSpecificDatamining Tracking
        {
            get
            {
                return mTracking ?? (mTracking = new NullDatamining());
            }
        }

        public Dalvevio.Unity.LocalizationManagment.ILocalizationLoader LocalizationLoader
        {
            get
            {
                var localizationChooser = new SteamLocalizationChooser(UnityEngine.Application.streamingAssetsPath + "/localization");
                var fileLoader = new LocalStreamedFileLoader("file:///" + UnityEngine.Application.streamingAssetsPath + "/localization", mCoroutineService);
                return new RuntimeLocalizationLoader(localizationChooser, fileLoader);
            }
        }

        public string Configuration
        {
            // Always reports Standalone as the authentication type, whatever the configured gaming
            // platform, together with the current UI language.
            get { return new ConfigurationAssembly(mBaseConfiguration, LocalizationManager.Instance.Language, AuthenticationType.Standalone.ToString()).ParseInfo(); }
        }

        public IRemoteFileLoader StreamingAssetLoader
        {
            get { return new LocalStreamedFileLoader("file:///" + UnityEngine.Application.streamingAssetsPath, mCoroutineService); }
        }

        public bool UseAssetBundleCaching
        {
            get { return false; }
        }

        public IConfigurationLoader CreateConfigurationLoader()
        {
            // This method receives no BaseConfiguration, so both remote loaders get build number 0
            // where CreateLevelLoader passes BuildNumber. One remote loader has an empty base URL
            // and the other uses mRemoteFileLoaderBaseUrl.
            return new ResourceLoading.DefaultConfigurationLoader("Mobile_Access_TMP/clientBaseConfig", new LocalFileLoader(),
                                                  new RemoteFileLoader(string.Empty, mCoroutineService, 0, UseAssetBundleCaching), "clientBaseConfig.xml",
                                                  new RemoteFileLoader(mRemoteFileLoaderBaseUrl, mCoroutineService, 0, UseAssetBundleCaching));
        }

        public ILevelLoader CreateLevelLoader(BaseConfiguration baseConfiguration)
        {
            // Level files come from mRemoteFileLoaderBaseUrl with the configuration's BuildNumber.
            // Caching follows UseAssetBundleCaching, which is false here.
            return new Mission.LevelLoader(mCoroutineService, new RemoteFileLoader(mRemoteFileLoaderBaseUrl, mCoroutineService, baseConfiguration.BuildNumber, UseAssetBundleCaching));
        }

        public IConsoleInputMapping CreateConsoleInputMapping(IInputController inputController, ILogicRoot logicRoot)
        {
            return new DefaultConsoleInputMapping(inputController);
        }

        public IInputMapping CreateInputMapping(IInputController inputController)
        {
            return new DefaultInputMapping(inputController);
        }

        public ICellDragController CreateCellDragController(IInputMapping inputMapping, IUnityCameraController cameraController, ICameraControllerModule borderScrollingModule, IRuntimeGrid runtimeGrid, ILogicRoot logicRoot)
        {
            // The drag controller projects onto the camera plane and is registered for cell drags
            // on inputMapping before DefaultCellDragController wraps it.
            var dragController = new DragController(new DefaultCameraPlaneProjection(cameraController));
            dragController.RegisterCellDrag(inputMapping);
            return new DefaultCellDragController(dragController, runtimeGrid, borderScrollingModule, logicRoot);
        }

        public ISkillCameraController CreateSkillCameraController(IUnityCameraController camera, ICameraControllerModule cameraInputModule, IRuntimeGrid grid)
        {
            return new DefaultSkillCameraController(camera, grid);
        }

        public IInputController CreateInputController(BaseConfiguration configuration)
        {
            return DefaultInputControllerFactory.CreateInputController();
        }

        /// <summary>
        /// Stores the configuration that Configuration and CreateInAppPurchaseServiceProvider read
        /// later. A second call replaces it.
        /// </summary>
        public void OnConfigurationLoaded(BaseConfiguration baseConfiguration)
        {
            mBaseConfiguration = baseConfiguration;
        }

        public IInAppPurchaseServiceProvider CreateInAppPurchaseServiceProvider(IAccountSystemCommunication accountSystem)
        {
            // The account-system provider is always built, and for Steam it becomes the inner
            // provider of the Steam one. Example: GamingPlatform "steam" maps to Steam, so the
            // Steam wrapper is stored and returned. "Renterio" maps to SSO, so the plain provider
            // is returned and the field keeps whatever it held before.
            var accountSystemInAppPurchaseServiceProvider = new AccountSystemInAppPurchaseServiceProvider(accountSystem);
            if (ClientRuntimePlatform.GetAuthenticationType(mBaseConfiguration.GamingPlatform) == AuthenticationType.Steam)
            {
                mSteamInAppPurchaseServiceProvider = new SteamInAppPurchaseServiceProvider(accountSystemInAppPurchaseServiceProvider);
                return mSteamInAppPurchaseServiceProvider;
            }
            return accountSystemInAppPurchaseServiceProvider;
        }

        public void OpenRateTheGameDialogue()
        {
            Logger.Warning("Trying to open rate the game dialogue on Standalone platform!");
        }

        public void QuitOrReloadGame()
        {
            // Quits only in a built player. In the editor it logs an error instead, and neither
            // branch reloads.
            if (!UnityEngine.Application.isEditor)
                UnityEngine.Application.Quit();
            else
                Logger.Error("Quitting application in editor not allowed");
        }

        public IAccountSystemCommunication CreateLoginManager(IAccountSystemService accountSystemService,
                                                              IGamingPlatformDataProvider gamingPlatformDataProvider, BaseConfiguration baseConfiguration,
            IFacebookProvider facebookProvider, IInstrumentation instrumentation)
        {
            // The device identifier is keyed with the Standalone authentication name. The session
            // callback captures gamingPlatformDataProvider, so OnAccountSessionReceived sees the
            // same provider that was passed in here.
            return new AccountSystemServiceAdapter(accountSystemService,
                                                   mAPlayContainment,
                                                   gamingPlatformDataProvider,
                                                   new UnityPlayerPrefsDeviceIdentifier(AuthenticationType.Standalone.ToString()),
                                                   accountSystemSession => OnAccountSessionReceived(accountSystemSession, gamingPlatformDataProvider),
                                                   new PushNotificationNullClient(),
                                                   facebookProvider,
                                                   Tracking,
                                                   instrumentation);
        }

        /// <summary>
        /// Does nothing unless Steam is available. Otherwise it casts the data provider to
        /// ISteamDataProvider and gives it to the Steam purchase provider, if one was created, so
        /// the argument must implement that interface.
        /// </summary>
        private void OnAccountSessionReceived(IAccountSystemSession session, IGamingPlatformDataProvider steam)
        {
            if (steam.IsSteamAvailable)
            {
                if (mSteamInAppPurchaseServiceProvider != null)
                {
                    mSteamInAppPurchaseServiceProvider.SteamDataProvider = (ISteamDataProvider)steam;
                }
                var steamTransactionResponse = new AotCompatibleAction<SteamMicroTxnAuthorizationResponse>();
                // Each Steam transaction response finalizes its order on the session. Authorized 0
                // means not authorized, and any other value, such as 1, means authorized.
                steamTransactionResponse.Subscribe(response => session.FinalizeSteamPurchase(response.OrderId, response.Authorized != 0));
                session.AssociateWithSteam(new SteamPluginAdapter(steamTransactionResponse, steam));
                // Called only on the Steam path, after the session has been associated with Steam.
                session.PurchaseService.FinalizeAll();
            }
        }

        public IMousePositionTracker CreateMousePositionTracker(IInputMapping inputMapping, IUnityCameraController cameraController, IGridCoordinateMapper gridCoordinateMapper)
        {
            // Uses the same camera-plane projection type as CreateCellDragController but builds
            // its own instance.
            return new DefaultMousePositionTracker(inputMapping, new DefaultCameraPlaneProjection(cameraController), gridCoordinateMapper);
        }

        public bool IsAutoHeight { get { return false; } }
    }
}
