/*
 * Builds and connects the whole game client: web services, account log-in, chat, the APlay
 * connection, the UI, the mission and meta controllers and the controller that starts the server
 * connection. Everything is created once in the constructor, which hands shared objects to each
 * part: the update dispatcher, the main-thread synchronization context, the static data, the error
 * view and an observable variable holding the APlay client. After that the class only reacts. An
 * application pause moves reconnect work to a background thread and pauses the heartbeat, and a
 * rejected login shows an error dialog that closes the application. Dispose unhooks both handlers,
 * logs out, stops the game client controller and disposes the Steam controller and the update
 * dispatcher.
 */
using System;
using RENSAREN.Client.ClientConnectionState;
using RENSAREN.Client.Commands;
using RENSAREN.Client.Debugging;
using RENSAREN.Client.Debugging.Modules;
using RENSAREN.Client.Interfaces;
using RENSAREN.Client.Interfaces.APlayLibraries.Containment;
using RENSAREN.Client.Interfaces.Configuration;
using RENSAREN.Client.Interfaces.Metagameplay;
using RENSAREN.Client.Interfaces.Mission;
using RENSAREN.Client.Interfaces.Mission.ResourceLoading;
using RENSAREN.Client.Interfaces.RuntimePlatforms;
using RENSAREN.Client.Interfaces.Tutorial;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.UserInterface.LoginAndRegistrationScene;
using RENSAREN.Client.Interfaces.UserInterface.LoginAndRegisterErrorWindow;
using RENSAREN.Client.Interfaces.UserInterface.LoginAndRegisterLoadingWindow;
using RENSAREN.Client.Interfaces.UserInterface.LoginForm;
using RENSAREN.Client.Interfaces.UserInterface.RegisterForm;
using RENSAREN.Client.Mission;
using RENSAREN.Client.RuntimePlatforms;
using RENSAREN.Client.UserInterface;
using RENSAREN.Client.UserInterface.LoginAndRegistrationScene;
using RENSAREN.Client.UserInterface.LoginAndRegisterErrorWindow;
using RENSAREN.Client.UserInterface.LoginForm;
using RENSAREN.Client.UserInterface.LoginAndRegisterLoadingWindow;
using RENSAREN.Client.UserInterface.MessageWindowPanel;
using RENSAREN.Client.UserInterface.RegisterForm;
using RENSAREN.Core.Compability;
using RENSAREN.Core.Compability.CommandProcessing;
using RENSAREN.Core.Compability.Logging;
using RENSAREN.Core.Compability.Timing;
using RENSAREN.Core.Compability.Interfaces.Timing;
using RENSAREN.Client.Interfaces.APlayIntegration;
using Dalvevio.AccountSystem.Client;
using Dalvevio.ChatAndFriends.Client;
using Dalvevio.DataMining.Interfaces;
using Dalvevio.Unity.LocalizationManagment;
using Dalvevio.Unity.NGUI.DataBinding;
using Dalvevio.UnityWeb;
using Dalvevio.Core.Compatibility.Diagnostic;
using RENSAREN.ServerClientCommons;
using RENSAREN.ServerClientCommons.DynamicWindows;
using RENSAREN.ServerClientCommons.Interfaces.DynamicWindowData;
using RENSAREN.Client.Interfaces.Instrumentations;
using Dalvevio.ChatAndFriends.Client.Api;
using Dalvevio.Core.Compatibility.Networking;
using Dalvevio.DataMining.Interfaces.Achievements;
using Dalvevio.Unity.Multithreading;
using RENSAREN.Client.GamingPlatform;
using RENSAREN.Client.Interfaces.GamingPlatform;
using RENSAREN.Client.Metagameplay;
using RENSAREN.Client.Metagameplay.MasterImage;
using RENSAREN.Client.Metagameplay.Shop;
using RENSAREN.Client.Tutorial;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Shop;
using RENSAREN.ServerClientCommons.Metagameplay.Leagues;
using RENSAREN.ServerClientCommons.Metagameplay.Progression;
using IMissionController = RENSAREN.Client.Interfaces.Mission.IMissionController;
using IRuntimePlatform = RENSAREN.Client.Interfaces.RuntimePlatforms.IRuntimePlatform;
using IUserInterfaceElementFactory = RENSAREN.Client.Interfaces.UserInterface.IUserInterfaceElementFactory;

namespace RENSAREN.Client
{
    public class GameClientNonUnity : IGameClientNonUnity, IDisposable, IApplicationPauseObserver
    {
        private readonly IAccountSystemCommunication mAccountSystemCommunication;
        private readonly GameClientController mGameClientController;
        private readonly IRuntimePlatform mRuntimePlatform;
        private readonly IUpdateDispatcher mUpdateDispatcher;
        private readonly BaseConfiguration mBaseConfiguration;
        private readonly ErrorView mErrorView;
        private readonly ISteamController mSteamController;
        /// <summary>
        /// Not readonly because CreateGui assigns it, and C# lets readonly fields be set only in
        /// the constructor itself.
        /// </summary>
        private ILoginAndRegistrationScene mLoginAndRegisterScene;
        private readonly IInfoStorage mInfoStorage;
        /// <summary>
        /// Owns the connection state and the heartbeat that OnApplicationPause pauses and resumes.
        /// </summary>
        private readonly ClientConnectionStateOwner mClientConnectionStateDispatcher;
        private readonly IApplicationPauseRegistry mApplicationPauseRegistry;
        private readonly IApplicationFocusRegistry mApplicationFocusRegistry;
        private readonly IInstrumentation mInstrumentation;
        private readonly IAPlayContainment mAPlayContainment;
        /// <summary>
        /// Created at declaration, so it exists before the constructor gives it to the connection
        /// state owner.
        /// </summary>
        private readonly IBackgroundRunner mBackgroundRunner = new BackgroundRunner();

        /// <summary>
        /// Builds the client in the order its parts need each other: logging and web access, the
        /// account system, the chat, the connection state owner around the APlay client, the UI
        /// factory, the mission and meta controllers and the game client controller. The last step
        /// connects to the game server at the configured address, or shows the maintenance screen
        /// instead when the configuration names a maintenance text.
        /// </summary>
        public GameClientNonUnity(IRuntimePlatform runtimePlatform, IAPlayContainment aPlayContainment, BaseConfiguration baseConfiguration,
            UnityCommons.Interfaces.ICoroutineService coroutineService, TormeTo.Logging.IExternLogger aplayLogger,
            IApplicationPauseRegistry applicationPauseRegistry, IApplicationFocusRegistry applicationFocusRegistry,
            Dalvevio.Unity.Facebook.Core.IFacebookFacadeProvider facebookFacadeProvider, IInstrumentation instrumentation,
            IUserInterfaceRootHolder userInterfaceRootHolder, IUpdateDispatcher updateDispatcher,
            Interfaces.UserInterface.LoadingSceneInit.ILoadingSceneInit loadingScene)
        {
            mRuntimePlatform = runtimePlatform;
            mAPlayContainment = aPlayContainment;
            mBaseConfiguration = baseConfiguration;
            mApplicationPauseRegistry = applicationPauseRegistry;
            mApplicationFocusRegistry = applicationFocusRegistry;
            mInstrumentation = instrumentation;
            mUpdateDispatcher = updateDispatcher;

            // Replies of the web services are handed to the main thread once per frame.
            var synchronizationSystem = new SynchronizationContextUpdatableSystem(0f);
            // The context taken from this system is shared below by the promise factory, every web
            // client and the logger adapters.
            mUpdateDispatcher.Register(synchronizationSystem);
            var synchronizationContext = synchronizationSystem.Context;
            // Replaces the process-wide factory, so promises made through PromiseFactory.Current
            // continue on this context.
            Dalvevio.Core.Compatibility.NewPromises.PromiseFactory.Current = new Dalvevio.Core.Compatibility.NewPromises.PromiseFactory(synchronizationContext);
            // This one request factory serves the info storage, account system, chat,
            // achievements, catalogue and service factory.
            WebRequestFactory = new UniWebRequestFactory();

            var userInputHistory = new UserInputHistory();
            // The view and the UI context need each other, so the context is given to the view by
            // property once both exist.
            mErrorView = new ErrorView(userInterfaceRootHolder.LogicRoot);
            var uiContext = new UiContext(mUpdateDispatcher, baseConfiguration.UI, mErrorView, userInputHistory);
            mErrorView.UiContext = uiContext;

            // Loading the static data also fills the global StaticGameData.Instance.
            var staticData = StaticDataInstance.Load(StaticDataLoader.CreateForClient(new ResourceLoading.JsonCompositeResourceAdapter("staticData"))).StaticData;
            // Built before SetupConsole, which asks this factory for the console input mapping.
            UserInterfaceElementFactory uiFactory = CreateUiFactory(baseConfiguration, new DynamicWindowDataCollection(), userInterfaceRootHolder, userInputHistory, staticData);
            var commandContextFactory = new UnityClientCommandContextFactory(aPlayContainment);
            // Must run before any logger is captured: the account system, chat and Facebook
            // adapters below wrap Logger.LoggerInstance as SetupConsole leaves it.
            SetupConsole(baseConfiguration, uiFactory, commandContextFactory);

            // Debug info is stored remotely only in debug mode with a non-empty address; otherwise
            // a null storage stands in.
            mInfoStorage = baseConfiguration.DebugMode && !string.IsNullOrEmpty(baseConfiguration.DebugInfoStorageAddress)
                ? new CouchDbInfoStorage(baseConfiguration.DebugInfoStorageAddress, new WebClient(new WebClientImpl(WebRequestFactory), synchronizationContext))
                : new NullInfoStorage();

            IAccountSystemService accountSystemService = CreateAccountSystemService(baseConfiguration, WebRequestFactory, synchronizationContext);
            // On Steam the platform data comes from the Steam client, whose callbacks are pumped
            // every frame; the Steam log-in reads it as an ISteamDataProvider.
            IGamingPlatformDataProvider gamingPlatformDataProvider = new DefaultDataProvider();
            if (ClientRuntimePlatform.GetAuthenticationType(baseConfiguration.GamingPlatform) == AuthenticationType.Steam)
            {
                var steamDataProvider = new SteamDataProvider();
                mUpdateDispatcher.Schedule(new UpdatableAction(steamDataProvider.Update));
                gamingPlatformDataProvider = steamDataProvider;
            }
            // The returned object serves both as account communication and as login manager, so
            // MetaController.Create receives it twice.
            mAccountSystemCommunication = runtimePlatform.CreateLoginManager(accountSystemService, gamingPlatformDataProvider, baseConfiguration, CreateFacebookProvider(facebookFacadeProvider), instrumentation);

            // Both the chat URL and the app key are parsed here; new Uri with UriKind.Absolute
            // rejects a relative URL and new Guid rejects a malformed key, and either exception
            // stops the constructor.
            IChatAndFriendsService chatService = new ChatAndFriendsService(new ChatAndFriendsArgs
                {
                    Configuration = new ChatAndFriendsConfiguration
                        {
                            Url = new Uri(baseConfiguration.Chat.Url, UriKind.Absolute),
                            HttpTimeout = baseConfiguration.Chat.HttpTimeout,
                            PollingInterval = baseConfiguration.Chat.PollingInterval
                        },
                    ApplicationKey = new Guid(baseConfiguration.Chat.ChatServiceAppKey),
                    SynchronizationContext = synchronizationContext,
                    WebClient = new WebClient(new WebClientImpl(WebRequestFactory), synchronizationContext),
                    Logger = new SynchronizingLoggerAdapter(baseConfiguration.Chat.LoggingEnabled ? Logger.LoggerInstance : Logger.NullLoggerInstance, synchronizationContext) { PrefixFormat = "[Chat] {0}" }
                });

            // The APlay client is held in an observable variable, so the connection state owner and
            // the steam controller follow a fallback connect that replaces it.
            var aplayGameClientFactory = new APlayIntegration.APlayGameClientFactory(aPlayContainment, aplayLogger, staticData, instrumentation);
            // The same ReconnectTimeout reaches the state owner divided by 1000: a value of 5000
            // is passed here as 5000u and there as 5.0f.
            APlayIntegration.APlayGameClient.InitializeReconnect((uint)baseConfiguration.ReconnectTimeout);
            // Starts holding the first client the factory makes; the game client controller
            // receives the same variable and the same factory.
            var jalroRix = new ObservableVariable<IAPlayGameClient>(aplayGameClientFactory.Create());
            mClientConnectionStateDispatcher = new ClientConnectionStateOwner(jalroRix, mBackgroundRunner, mUpdateDispatcher,
                baseConfiguration.ReconnectTimeout / 1000f, baseConfiguration.InitialConnectTimeout, baseConfiguration.GameplayVersion);
            mSteamController = CreateSteamProvider(baseConfiguration, jalroRix);

            var serviceFactory = new ServiceFactory(baseConfiguration, synchronizationContext, WebRequestFactory);
            ITutorialSystem tutorialSystem = new TutorialSystem(new PlayerPreferencesTutorialStorage(), staticData.PresentationData.AllTutorials);
            var loadingScreenManager = new LoadingScreenManager(loadingScene, uiFactory, instrumentation);
            IMissionController missionController = CreateMissionController(baseConfiguration, uiFactory, staticData, tutorialSystem, loadingScreenManager, new MissionMetaDataContainer(), serviceFactory);
            // Lets console commands reach the mission controller once a command context is built.
            commandContextFactory.MissionHost = missionController;

            // The fake service is used when configured; otherwise achievements are fetched from
            // the data mining URL at the configured interval.
            IAchievementService achievementService = baseConfiguration.FakeAchievementService
                ? AchievementServiceFactory.CreateFakeService()
                : AchievementServiceFactory.CreateRealService(baseConfiguration.DataMining.UrlAsString, baseConfiguration.AchievementUpdateIntervalInMs, WebRequestFactory, synchronizationContext);
            // Whether the pay-to-play service is used comes from the UI context's payment
            // configuration.
            IItemShopController itemShopController = ItemShopServiceFactory.CreateService(baseConfiguration.CatalogueServiceUrl, baseConfiguration.CatalogueGameName,
                baseConfiguration.FakeCatalogue, staticData, WebRequestFactory, synchronizationContext, uiContext.PaymentModelConfig.UsePayToPlayService);

            // Must run before MetaController.Create and CreateGameClientController, both of which
            // read mLoginAndRegisterScene; earlier, that field is still null.
            CreateGui(uiFactory);
            IMetaController metaController = MetaController.Create(mClientConnectionStateDispatcher, mLoginAndRegisterScene, aPlayContainment, missionController,
                mAccountSystemCommunication, chatService, mAccountSystemCommunication,
                coroutineService, userInterfaceRootHolder.LogicRoot, mUpdateDispatcher, baseConfiguration,
                gamingPlatformDataProvider, serviceFactory, tutorialSystem, loadingScreenManager, mErrorView,
                staticData, runtimePlatform.StreamingAssetLoader, uiFactory,
                new MetaGameplayInstanceFactory(itemShopController, achievementService, staticData, aPlayContainment.MetaGameplayCommunicationAdapter, aPlayContainment.GameClientCommunicationAdapter, mUpdateDispatcher),
                new LeagueSeasonCalculator(), new SynchronisationContextExecutor(),
                new MasterImageRemoteLookupUtility(mAccountSystemCommunication, staticData.StaticMetagameplayData.MasterImages, aPlayContainment.MetaGameplayCommunicationAdapter),
                runtimePlatform.CreateInAppPurchaseServiceProvider(mAccountSystemCommunication), achievementService, runtimePlatform,
                applicationPauseRegistry, applicationFocusRegistry, commandContextFactory, instrumentation, uiContext);
            // Set after creation because the transition controller needs the meta controller
            // itself.
            metaController.MissionEndTransitionController = new MissionEndTransitionController(metaController, missionController);

            mGameClientController = CreateGameClientController(uiFactory, jalroRix, metaController, mErrorView, aplayGameClientFactory);
            // As an observer the controller learns of every connection state change from the
            // owner.
            mClientConnectionStateDispatcher.RegisterObserver(mGameClientController);

            // Dispose removes this handler and the pause registration again.
            aPlayContainment.RejectedLogin += OnRejectedLogin;
            applicationPauseRegistry.Register(this);

            // A maintenance text takes precedence over both the manual address dialog and the
            // configured server, so no connection is made.
            if (!string.IsNullOrEmpty(baseConfiguration.MaintenanceText))
            {
                ShowMaintenanceScreen(mErrorView);
                return;
            }
            if (baseConfiguration.ManualAdressInput)
            {
                // The address entered in the dialog is connected to instead of the configured one.
                uiFactory.CreateIpInputGui(baseConfiguration, ConnectToGameServer);
                return;
            }
            Logger.Info("GameClientNonUnity: Connecting to game server at {0}", baseConfiguration.ServerAddress);
            ConnectToGameServer(baseConfiguration.ServerAddress);
        }

        public UniWebRequestFactory WebRequestFactory { get; private set; }

        /// <summary>
        /// Called by the pause registry the constructor registered with.
        /// </summary>
        public void OnApplicationPause(bool paused)
        {
            // While paused the engine sends no updates, so reconnects run on a worker thread.
            mBackgroundRunner.EnableBackgroundCalls = paused;
            UpdateHeartBeatState(paused);
        }

        private void UpdateHeartBeatState(bool paused)
        {
            // Resuming resets the heartbeat before it restarts, instead of continuing from the
            // paused state.
            if(paused)
            {
                this.mClientConnectionStateDispatcher.PauseHeartBeat();
            }
            else
            {
                this.mClientConnectionStateDispatcher.ResetAndResumeHeartBeat();
            }
        }

        private void SetupConsole(BaseConfiguration baseConfiguration, IUserInterfaceElementFactory uiFactory, UnityClientCommandContextFactory commandContextFactory)
        {
            // In debug mode a command finder scans this assembly for console commands, and the
            // console window becomes both the command output and part of the logger.
            if(baseConfiguration.DebugMode)
            {
                var commandFinder = new CommandFinder(System.Reflection.Assembly.GetExecutingAssembly());
                commandContextFactory.CommandFinder = commandFinder;
                var commandProcessor = new CommandProcessor(commandContextFactory, commandFinder);

                var consoleWindow = new DebugConsoleModule(commandProcessor, GameClientUnityLauncher.DebugMenu, commandFinder);
                // The context factory needs its presentation layer before the processor builds a
                // context from it, on the first command: by then the constructor has given the
                // factory its mission host and MetaController.Create its challenge controller.
                commandContextFactory.PresentationLayer = consoleWindow;

                // The console input mapping toggles the window on its key.
                uiFactory.CreateConsoleInputMapping().OnToggleConsole += (sender, args) => consoleWindow.Toggle();

                Logger.LoggerInstance = new CompositeLogger(consoleWindow, new UnityCommons.Logging.UnityLogger(true) { IsEnabled = true });
                // The null logger is made the same composite, so output meant for a disabled
                // logger still reaches the console in debug mode.
                Logger.NullLoggerInstance = Logger.LoggerInstance;
                GameClientUnityLauncher.DebugMenu.AddTab("Console", consoleWindow);
            }
            else
            {
                // Outside debug mode the Unity logger is created with false, and the null logger
                // really discards.
                Logger.LoggerInstance = new UnityCommons.Logging.UnityLogger(false) { IsEnabled = true };
                Logger.NullLoggerInstance = new Core.Compability.Logging.NullLogger();
            }
        }



        private void ShowMaintenanceScreen(ErrorView errorView)
        {
            // MaintenanceText is used as a localization key, not shown as is; the dialog's button
            // closes the application.
            errorView.ShowErrorMessageAndCloseApplication(
                LocalizationManager.Instance.TranslateText(mBaseConfiguration.MaintenanceText),
                LocalizationManager.Instance.TranslateText("MaintenanceScreen_DefaultTitle")
            );
        }

        private void OnRejectedLogin()
        {
            // Raised through the APlay containment; the dialog's button closes the application, or
            // reloads the page in a web player.
            mErrorView.ShowErrorMessageAndCloseApplication(
                LocalizationManager.Instance.TranslateText("OkDialogue_RejectedLoginMessage"),
                LocalizationManager.Instance.TranslateText("OkDialogue_RejectedLoginTitle")
            );
        }

        public IInfoStorage InfoStorage
        {
            get { return mInfoStorage; }
        }

        private IAccountSystemService CreateAccountSystemService(BaseConfiguration baseConfiguration, Dalvevio.Core.Compatibility.Networking.IWebRequestFactory uniWebRequestFactory, Dalvevio.Core.Compatibility.Threading.ISynchronizationContext synchronizationContext)
        {

            Logger.Info("GameClientNonUnity: Creating account System Service");
            // The account service URL comes from the configuration through this provider.
            var urlProvider = new ConfigUrlProvider(baseConfiguration);

            // The app key is parsed as a Guid here and throws on malformed input; the account
            // system heartbeat runs every five minutes.
            var config = new AccountSystemConfiguration()
            {
                Url = urlProvider.AccountServiceUrl,
                AppKey = new Guid(baseConfiguration.AccountServiceAppKey),
                HeartbeatRate = TimeSpan.FromMinutes(5)
            };
            var factory = new AccountSystemServiceFactory();
            // The account system's log lines go through the synchronization context with an
            // "[AccountSystem]" prefix.
            return factory.Create(config, uniWebRequestFactory, "AErena", new SynchronizingLoggerAdapter(Logger.LoggerInstance, synchronizationContext) { PrefixFormat = "[AccountSystem] {0}" });
        }

        /// <summary>
        /// The provider for this platform is built from the facades on the launcher's object; a
        /// scene without the SDK facade has no Facebook login, as with no provider at all.
        /// </summary>
        private Dalvevio.Unity.Facebook.Core.IFacebookProvider CreateFacebookProvider(Dalvevio.Unity.Facebook.Core.IFacebookFacadeProvider facadeProvider)
        {
            if (facadeProvider.FacebookSdkFacade == null)
            {
                return new Dalvevio.Unity.Facebook.Core.NotSupportedFacebookProvider();
            }
            return Dalvevio.Unity.Facebook.Core.FacebookProviderFactory.CreateDefaultProvider(new LoggerAdapter(Logger.LoggerInstance), UnityEngine.Application.platform, facadeProvider);
        }

        private ISteamController CreateSteamProvider(BaseConfiguration config, IObservableValue<IAPlayGameClient> jalroRix)
        {
            return new NullSteamController();
        }

        private IMissionController CreateMissionController(BaseConfiguration baseConfiguration, IUserInterfaceElementFactory uiFactory, RENSAREN.ServerClientCommons.Interfaces.Gameworld.StaticGameData.IStaticData staticData, ITutorialSystem tutorialSystem, LoadingScreenManager loadingScreenManager, MissionMetaDataContainer metaData, IServiceFactory serviceFactory)
        {
            // The level loader comes from the runtime platform, so each platform loads levels its
            // own way.
            var missionFactory = new MissionInstanceFactory(uiFactory, mRuntimePlatform.CreateLevelLoader(baseConfiguration), new UnityCommons.Utilities.LogicConnection.ComponentManager(), baseConfiguration, staticData, mUpdateDispatcher, tutorialSystem, metaData, serviceFactory);
            // The mission controller is created for the league that the static data names as
            // current.
            IMissionController missionController = MissionController.Create(missionFactory, loadingScreenManager, serviceFactory, staticData.StaticMetagameplayData.CurrentLeague);
            return missionController;
        }

        private GameClientController CreateGameClientController(IUserInterfaceElementFactory uiFactory, IObservableVariable<IAPlayGameClient> jalroRix, IMetaController metaController, IErrorView errorView, IAPlayGameClientFactory aplayGameClientFactory)
        {

            MessageWindowPanelLogic messageWindowPanelLogic = new MessageWindowPanelLogic(uiFactory.LogicRoot);
            // The controller keeps the fallback ports for connection attempts, along with the
            // APlay client factory.
            GameClientController controller = new GameClientController(jalroRix, mErrorView, messageWindowPanelLogic, metaController, mBaseConfiguration.FallbackPorts, aplayGameClientFactory, mInstrumentation);

				// The constructor passes mErrorView here too, so the login scene reports through
				// the same single dialog.
				if(mLoginAndRegisterScene != null){mLoginAndRegisterScene.SetErrorWindow(errorView);}
				

            return controller;
        }

        private void CreateGui(UserInterfaceElementFactory uiFactory)
        {
            // Each sub-window logic is built with null, and the scene joins them under the UI
            // factory's logic root.
            ILoginAndRegistrationScene loginAndRegister = new LoginAndRegistrationSceneLogic(uiFactory.LogicRoot,
                new LoginAndRegisterErrorWindowLogic(null),
                new LoginAndRegisterLoadingWindowLogic(null),
                new LoginFormLogic(null),
                new RegisterFormLogic(null));

            // Kept in the field rather than returned, since later steps of the constructor read it
            // from there.
            mLoginAndRegisterScene = loginAndRegister;
        }

        public void Dispose()
        {
            // The handlers are removed before logging out and stopping, and the update dispatcher
            // is disposed last.
            mAPlayContainment.RejectedLogin -= OnRejectedLogin;
            mApplicationPauseRegistry.Unregister(this);
            mAccountSystemCommunication.Logout();
            mGameClientController.Stop();
			
			mSteamController.Dispose();
            mUpdateDispatcher.Dispose();
        }

        private UserInterfaceElementFactory CreateUiFactory(BaseConfiguration baseConfiguration, IDynamicWindowDataCollection dynamicWindowData, IUserInterfaceRootHolder userInterfaceRootHolder, IUserInputHistory userInputHistory, RENSAREN.ServerClientCommons.Interfaces.Gameworld.StaticGameData.IStaticData staticData)
        {
            // One factory shares the runtime platform, configuration, update dispatcher, input
            // history and static data with every UI element it makes.
            var factory = new UserInterfaceElementFactory(
                mRuntimePlatform, baseConfiguration, mUpdateDispatcher, new DynamicWindowLookup(), new DynamicContentLookup(dynamicWindowData), userInterfaceRootHolder, userInputHistory, staticData
            );
            return factory;
        }

        /// <summary>
        /// Used both for the configured address and as the callback of the manual address dialog;
        /// the mass testing flag is passed with every start.
        /// </summary>
        private void ConnectToGameServer(string adress)
        {
            mGameClientController.Start(adress, mBaseConfiguration.MassTestingEnabled);
        }
    }
}
