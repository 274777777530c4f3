/*
 * Drives the client's meta-game session: logging in, wiring the services, entering the main menu
 * and handing off to missions. Create builds the object graph and passes it to the constructor,
 * which subscribes to adapter and connection events. Start loads DefaultScene and then picks a
 * login route from the configured gaming platform. Once the adapter raises
 * OnMetaGameplayInitialized, the controller builds the meta gameplay instance and starts chat and
 * achievement setup in parallel. When both are done, OnAllServicesInitialized builds the friend
 * and statistics objects, the tutorial and the account data, and enters the main menu. Dispose
 * removes the same subscriptions and registrations that the constructor made.
 */
using Dalvevio.Core.Compatibility.Interfaces;
using Dalvevio.DataMining.Interfaces.Achievements;
using Dalvevio.Unity;
using Dalvevio.Unity.Audio;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.LocalizationManagment;
using RENSAREN.Client.Interfaces;
using RENSAREN.Client.Interfaces.APlayLibraries.Containment;
using RENSAREN.Client.Interfaces.AccountSystem;
using RENSAREN.Client.Interfaces.ClientConnectionState;
using RENSAREN.Client.Interfaces.Configuration;
using RENSAREN.Client.Interfaces.GamingPlatform;
using RENSAREN.Client.Interfaces.Instrumentations;
using RENSAREN.Client.Interfaces.Metagameplay;
using RENSAREN.Client.Interfaces.Metagameplay.HardCurrency;
using RENSAREN.Client.Interfaces.Metagameplay.Progression;
using RENSAREN.Client.Interfaces.Metagameplay.Shop;
using RENSAREN.Client.Interfaces.Mission;
using RENSAREN.Client.Interfaces.RuntimePlatforms;
using RENSAREN.Client.Interfaces.Tutorial;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.UserInterface.LoginAndRegistrationScene;
using RENSAREN.Client.Interfaces.UserInterface.ViewModels.MetaUI.Content;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using RENSAREN.Client.AccountSystem;
using RENSAREN.Client.Metagameplay.Friends;
using RENSAREN.Client.Metagameplay.MasterImage;
using RENSAREN.Client.Metagameplay.Progression;
using RENSAREN.Client.Metagameplay.Shop;
using RENSAREN.Client.Mission;
using RENSAREN.Client.Tutorial;
using RENSAREN.Client.UserInterface;
using RENSAREN.Client.UserInterface.ViewModels.MetaUI;
using RENSAREN.Client.UserInterface.ViewModels.MetaUI.Content;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.StaticGameData;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Leagues;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Progression;
using RENSAREN.ServerClientCommons.Interfaces.Tutorial;
using RENSAREN.ServerClientCommons.Metagameplay.Progression;
using RENSAREN.UnityCommons.Interfaces.Utilities;
using System;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using RENSAREN.ServerClientCommons.Metagameplay;
using RENSAREN.UnityCommons.Interfaces;
using RENSAREN.Client.Interfaces.Commands;
using RENSAREN.Client.Commands;
using RENSAREN.Core.Compability.Interfaces.Multithreading;
using RENSAREN.Client.UserInterface.ViewModels.MetaUI.Content;
using RENSAREN.Client.AccountSystem.SingleSignOn;
using UnityEngine;
using RENSAREN.Core.Compability.Interfaces.Timing;
using Dalvevio.Core.Compatibility.Promises;
using ChatAndFriendsClientApi = Dalvevio.ChatAndFriends.Client.Api;
using ChatAndFriendsInterfaces = Dalvevio.ChatAndFriends.Interfaces;
using Dalvevio.ChatAndFriends.Client.Api;
using RENSAREN.Core.Compability.Logging;
using RENSAREN.Client.Metagameplay.Shop;
using Logger = RENSAREN.Core.Compability.Logging.Logger;
using IMissionController = RENSAREN.Client.Interfaces.Mission.IMissionController;
using MissionInstanceData = RENSAREN.Client.Interfaces.Mission.MissionInstanceData;
using IUserInterfaceElementFactory = RENSAREN.Client.Interfaces.UserInterface.IUserInterfaceElementFactory;

namespace RENSAREN.Client.Metagameplay
{
    /// <summary>
    /// Lets other code set MissionEndTransitionController but never read it back.
    /// OnMissionInstanceReceived passes that controller into each mission, so it must be set before
    /// a mission arrives.
    /// </summary>
    public class MetaController : IMetaController
    {
        private readonly ILoginAndRegistrationScene mLoginAndRegisterScene;
        private readonly IAccountSystemCommunication mAccountSystemCommunication;
        private readonly IMetaGameplayCommunicationAdapter mMetaGameplayCommunicationAdapter;
        private readonly IMissionController mMissionController;
        private readonly ILevelStarter mLevelStarter;
        private readonly IMetaUserinterfaceController mMetaUserinterfaceController;
        private readonly IMetaGameplayViewmodelFactory mMetaGameplayViewModelFactory;
        private readonly IMetaGameplayInstanceFactory mMetaGameplayInstanceFactory;
        private readonly IAsyncExecutor mAsyncExecutor;
        private readonly IBuyFlowController mBuyFlowController;
        private readonly IGamingPlatformDataProvider mGamingPlatformDataProvider;
        private readonly IChatAndFriendsService mChatService;
        private readonly ILoadingScreenManager mLoadingScreenManager;
        private readonly IErrorView mErrorView;        
        /// <summary>
        /// Taken from the initialization event and used later in OnAllServicesInitialized for the
        /// entity id, so it is only valid after meta initialization.
        /// </summary>
        private IUserCredentials mUserCredentials;
        /// <summary>
        /// Stays null until the chat promise settles, either with a real chat or a null chat.
        /// OnServiceInitialized treats a non-null value as "chat ready".
        /// </summary>
        private IChatViewModel mChatViewModel;        
        /// <summary>
        /// Null until OnMetaGameplayInitialized runs, which is why Dispose checks it before
        /// unsubscribing from the achievement event.
        /// </summary>
        private IMetaGameplayInstance mMetaGameplayInstance;
        /// <summary>
        /// Set only on the achievement success path. With mChatViewModel, it forms the two-part
        /// condition in OnServiceInitialized.
        /// </summary>
        private bool mAchievementServiceAdapterInitialied;        
        private readonly ITutorialFactory mTutorialFactory;
        private readonly IAchievementService mAchievementService;
        private readonly IMetaTutorialUserInterfaceController mTutorialUiController;
        /// <summary>
        /// Created synchronously inside InitializeAchievementService, so it is non-null by the time
        /// OnMetaGameplayInitialized hands it to the view model factory and the instance factory.
        /// </summary>
        private IAchievementServiceAdapter mAchievementServiceAdapter;
        /// <summary>
        /// Assigned in InitializeTutorial, called from OnAllServicesInitialized.
        /// OnMissionInstanceReceived and TransitionToMainMenu dereference it, so they depend on
        /// services having finished initializing.
        /// </summary>
        private IReactiveTutorialSystem mTutorialSystem;
        private readonly IApplicationPauseRegistry mApplicationPauseRegistry;
        private readonly IStaticData mStaticData;
        private readonly BaseConfiguration mBaseConfiguration;
        private readonly IApplicationFocusRegistry mApplicationFocusRegistry;
        private readonly IInstrumentation mInstrumentation;
        private IClientAchievementClaimHandler mClientAchievementClaimHandler;
        private readonly IClientConnectionStateDispatcher mClientConnectionStateDispatcher;
        /// <summary>
        /// Built in either chat callback, so Dispose finds it null if chat setup never settled.
        /// </summary>
        private FriendsListController mFriendsList;
        private IOtherPlayerViewModelFactory mOtherPlayerViewModelFactory;
        private ChallengeStatisticsObserver mChallengeStatisticsObserver;

        /// <summary>
        /// Composition root: builds every collaborator in dependency order and returns the
        /// controller. BuyFlowController comes first because MetaGameplayViewmodelFactory takes it
        /// as an argument. The factory in turn is needed by the DefaultHardCurrencyShop injected
        /// into the buy flow afterwards, so that circular link is closed with a setter rather than
        /// a constructor argument.
        /// </summary>
        public static IMetaController Create(IClientConnectionStateDispatcher clientConnectionStateDispatcher, ILoginAndRegistrationScene loginAndRegisterScene, IAPlayContainment aPlayContainment, IMissionController missionController, 
            IAccountSystemCommunication accountSystemCommunication, IChatAndFriendsService chatService, IDisplayNameResolver nameResolver, 
            ICoroutineService coroutineService, ILogicRoot logicRoot, IUpdateDispatcher updateDispatcher, BaseConfiguration baseConfiguration,
            IGamingPlatformDataProvider gamingPlatformDataProvider, IServiceFactory serviceFactory, Interfaces.Tutorial.ITutorialSystem tutorialSystem, LoadingScreenManager loadingScreenManager, IErrorView errorView,
            IStaticData staticData, IRemoteFileLoader remoteFileLoader, IUserInterfaceElementFactory uiFactory, IMetaGameplayInstanceFactory metaGameplayInstanceFactory,
            ILeagueSeasonCalculator leagueSeasonCalculator, IAsyncExecutor asyncExecutor, MasterImageRemoteLookupUtility masterImageRemoteLookup,
            IInAppPurchaseServiceProvider inAppPurchaseServiceProvider, IAchievementService achievementService, IRuntimePlatform runtimePlatform, IApplicationPauseRegistry applicationPauseRegistry,
            IApplicationFocusRegistry applicationFocusRegistry, UnityClientCommandContextFactory commandContextFactory,
            IInstrumentation instrumentation, IUIContext uiContext)
        {
            // Only assigned once the challenge controller and the tutorial UI controller exist,
            // because TutorialFactory takes both.
            ITutorialFactory tutorialFactory;
            // One UI factory instance is shared by the buy flow, the meta UI controller and the
            // tutorial UI controller.
            MetagameplayUserinterfaceFactory uiFactoryImplementation = new MetagameplayUserinterfaceFactory(
                logicRoot, uiFactory, staticData, uiContext);

            // Receives the mass-testing switch, the hard-currency update interval and platform
            // tracking from configuration and the runtime platform. It is the only
            // IBuyFlowController this method creates, which matters for the cast in
            // InitializeTutorial.
            BuyFlowController buyFlowController = new BuyFlowController(
                uiFactoryImplementation,
                aPlayContainment.MetaGameplayCommunicationAdapter,
                inAppPurchaseServiceProvider,
                baseConfiguration.MassTestingEnabled,
                updateDispatcher,
                baseConfiguration.HardCurrencyUpdateInterval,
                runtimePlatform.Tracking);

            MetaGameplayViewmodelFactory metaGameplayViewModelFactory = new MetaGameplayViewmodelFactory(
                ServerClientCommons.Metagameplay.StaticGameData.Instance,
                aPlayContainment.MetaGameplayCommunicationAdapter,
                baseConfiguration,
                updateDispatcher,
                serviceFactory,
                errorView,
                nameResolver,
                staticData,
                accountSystemCommunication,
                leagueSeasonCalculator,
                buyFlowController,
                masterImageRemoteLookup,
                inAppPurchaseServiceProvider,
                remoteFileLoader,
                uiContext.PaymentModelConfig);

            // Sets the default hard-currency shop. HandleSingleSignOnResult later replaces it with
            // a RenterioHardCurrencyShop when the single sign-on route is used.
            buyFlowController.SetHardCurrencyShop(new DefaultHardCurrencyShop(metaGameplayViewModelFactory));

            // Gets its own master image view model from the factory. The same controller is handed
            // to the command context, the meta UI controller and the tutorial factory.
            ScriptedMissionController challengeController = new ScriptedMissionController(
                aPlayContainment,
                metaGameplayViewModelFactory.CreateClientMasterImageViewModel(),
                loadingScreenManager);

            // Gives client commands access to the same challenge controller the UI uses.
            commandContextFactory.ChallengeController = challengeController;

            MatchmakingServiceSearchViewModelFactory matchmakingServiceSearchViewModelFactory = new MatchmakingServiceSearchViewModelFactory(
                aPlayContainment.MetaGameplayCommunicationAdapter,
                serviceFactory,
                updateDispatcher,
                baseConfiguration);

            // Central UI coordinator that receives most of the graph. MetaController later
            // forwards connection events, achievements, services and the tutorial system to it.
            MetaUserinterfaceController metaUserinterfaceController = new MetaUserinterfaceController(
                tutorialSystem,
                metaGameplayViewModelFactory,
                uiFactoryImplementation,
                errorView,
                remoteFileLoader,
                staticData,
                leagueSeasonCalculator,
                challengeController,
                aPlayContainment,
                updateDispatcher,
                buyFlowController,
                uiFactory,
                new MetaUserInterfaceActionQueueController(),
                baseConfiguration,
                runtimePlatform,
                matchmakingServiceSearchViewModelFactory,
                aPlayContainment.MetaGameplayCommunicationAdapter,
                accountSystemCommunication,
                baseConfiguration,
				loadingScreenManager,
                instrumentation,
                uiContext);

            // Wraps the meta UI controller for tutorial use. Its MetaGameplayInstance is filled in
            // later by OnMetaGameplayInitialized.
            MetaTutorialUserInterfaceController metaTutorialUiController = new MetaTutorialUserInterfaceController(
                gamingPlatformDataProvider,
                metaUserinterfaceController,
                aPlayContainment.MetaGameplayCommunicationAdapter,
                uiFactoryImplementation);
            
            tutorialFactory = new TutorialFactory(
                staticData,
                aPlayContainment.MetaGameplayCommunicationAdapter,
                uiFactory,
                challengeController,
                metaTutorialUiController,
                baseConfiguration);

            // Returned as IMetaController. LevelStarter is created here around the coroutine
            // service, and the adapter comes from the containment rather than being passed in
            // directly.
            MetaController metaController = new MetaController(
                clientConnectionStateDispatcher,
                loginAndRegisterScene,
                accountSystemCommunication,
                aPlayContainment.MetaGameplayCommunicationAdapter,
                missionController,
                new LevelStarter(coroutineService),
                metaUserinterfaceController,
                metaGameplayViewModelFactory,
                gamingPlatformDataProvider,
                chatService,
                loadingScreenManager, 
                metaGameplayInstanceFactory,
                asyncExecutor, 
                buyFlowController,
                errorView,
                tutorialFactory, 
                achievementService,
                metaTutorialUiController,
                applicationPauseRegistry,
                staticData,
                baseConfiguration,
                applicationFocusRegistry,
                instrumentation);

            return metaController;
        }

        /// <summary>
        /// Only stores the dependencies and subscribes. No network or UI work starts until Start is
        /// called.
        /// </summary>
        public MetaController(
            IClientConnectionStateDispatcher clientConnectionStateDispatcher,
            ILoginAndRegistrationScene loginAndRegisterScene,
            IAccountSystemCommunication accountSystemCommunication,
            IMetaGameplayCommunicationAdapter metaGameplayCommunicationAdapter,
            IMissionController missionController,
            ILevelStarter levelStarter,
            IMetaUserinterfaceController metaUserinterfaceController,
            IMetaGameplayViewmodelFactory metaGameplayViewModelFactory,
            IGamingPlatformDataProvider gamingPlatformDataProvider,
            IChatAndFriendsService chatService,
            ILoadingScreenManager loadingScreenManager,
            IMetaGameplayInstanceFactory metaGameplayInstanceFactory,
            IAsyncExecutor asyncExecutor,
            IBuyFlowController buyFlowController,
            IErrorView errorView,
            ITutorialFactory tutorialFactory,
            IAchievementService achievementService,
            IMetaTutorialUserInterfaceController tutorialUiController,
            IApplicationPauseRegistry applicationPauseRegistry,
            IStaticData staticData,
            BaseConfiguration baseConfiguration, 
            IApplicationFocusRegistry applicationFocusRegistry,
            IInstrumentation instrumentation)
        {
            mClientConnectionStateDispatcher = clientConnectionStateDispatcher;
            mLoadingScreenManager = loadingScreenManager;
            mMetaGameplayInstanceFactory = metaGameplayInstanceFactory;
            mAsyncExecutor = asyncExecutor;
            mBuyFlowController = buyFlowController;
            mGamingPlatformDataProvider = gamingPlatformDataProvider;
            mChatService = chatService;
            mLoginAndRegisterScene = loginAndRegisterScene;
            mAccountSystemCommunication = accountSystemCommunication;
            mMetaGameplayCommunicationAdapter = metaGameplayCommunicationAdapter;
            mMissionController = missionController;
            mLevelStarter = levelStarter;
            mMetaUserinterfaceController = metaUserinterfaceController;
            mMetaGameplayViewModelFactory = metaGameplayViewModelFactory;
            mErrorView = errorView;
            mTutorialFactory = tutorialFactory;
            mAchievementService = achievementService;
            mTutorialUiController = tutorialUiController;
            mApplicationPauseRegistry = applicationPauseRegistry;
            mStaticData = staticData;
            mBaseConfiguration = baseConfiguration;
            mApplicationFocusRegistry = applicationFocusRegistry;
            mInstrumentation = instrumentation;

            // OnMissionInstanceReceived uses mTutorialSystem and mMetaGameplayInstance, so a
            // mission event before services finish initializing would find them unset.
            mMetaGameplayCommunicationAdapter.OnMissionInstanceReceived += OnMissionInstanceReceived;
            mMetaGameplayCommunicationAdapter.OnMetaGameplayInitialized += OnMetaGameplayInitialized;
            // Connection-state events go straight to the meta UI controller. Dispose removes these
            // three handlers through the same field.
            mClientConnectionStateDispatcher.OnSoftDisconnected += metaUserinterfaceController.OnSoftDisconnected;
            mClientConnectionStateDispatcher.OnReconnected += metaUserinterfaceController.OnReconnected;
            mClientConnectionStateDispatcher.OnHardDisconnected += metaUserinterfaceController.OnHardDisconnected;
            // The buy flow is registered for pause and focus notifications for the controller's
            // whole lifetime. Dispose unregisters it before disposing it.
            mApplicationPauseRegistry.Register(mBuyFlowController);
            mApplicationFocusRegistry.Register(mBuyFlowController);
        }

        /// <summary>
        /// Entry point after login. It starts chat and achievement setup, builds the meta gameplay
        /// instance from the event data and pushes that instance to the collaborators. The async
        /// service callbacks read mMetaGameplayInstance, which is assigned below after
        /// InitializeServices returns, so they need to complete after this method has run.
        /// </summary>
        private void OnMetaGameplayInitialized(object sender, RENSAREN.Client.Interfaces.Events.MetaGameplayInitializedEventArgs e)
        {
            mInstrumentation.StopTimeScope("LoadingScreenUntilMetaInitialized");
            mInstrumentation.StartTimeScope("MetaGameplayPostInitialization");
            
            // This scope is stopped in OnAllServicesInitialized, not here, so it measures the time
            // until both async services are ready.
            mInstrumentation.StartTimeScope("InitializeServices");
            InitializeServices();

            // The login scene is disposed on every login route, including those that never showed
            // it.
            mLoginAndRegisterScene.Dispose();

            mUserCredentials = e.UserCredentials;            
            // Valid only because InitializeAchievementService has already created the adapter
            // synchronously during InitializeServices.
            mMetaGameplayViewModelFactory.AchievementServiceAdapter = mAchievementServiceAdapter;
            
            // new Guid throws a FormatException if CouponServiceAppKey is not in a GUID format,
            // which stops the rest of initialization.
            mMetaGameplayInstance = mMetaGameplayInstanceFactory.InstantiateMetaGameplay(
                e.MetaGameplayData,
                mAchievementServiceAdapter,
                mBuyFlowController,
                mBaseConfiguration.CatalogueGameName,
                new Guid(mBaseConfiguration.CouponServiceAppKey),
                mMetaGameplayViewModelFactory.CreateClientMasterImageViewModel());
                        
            mInstrumentation.StartTimeScope("InitializeBuyFlowController");
            // Needs mMetaGameplayInstance for its shop transaction service, so it must follow
            // InstantiateMetaGameplay.
            InitializeBuyFlowController();
            mInstrumentation.StopTimeScope("InitializeBuyFlowController");
            
            Logger.Debug("MetaController: Metagameplay initialized");

            mTutorialUiController.MetaGameplayInstance = mMetaGameplayInstance;

			// The tutorial UI controller, the view model factory and the meta UI controller all
			// receive the same instance before achievement completions are subscribed.
			mMetaGameplayViewModelFactory.MetaGameplayInstance = mMetaGameplayInstance;
            mMetaUserinterfaceController.OnMetaGameplayInitialized(mMetaGameplayInstance);
            mMetaGameplayInstance.AchievementServiceAdapter.OnAchievementCompleted += OnAchievementCompleted;
            // Runs before the async services finish, so a new account gets its default master
            // image right away.
            OnFirstLogin();
            
            // Closes only the synchronous part of post-initialization. The service scope stays
            // open.
            mInstrumentation.StopTimeScope("MetaGameplayPostInitialization");
        }

        /// <summary>
        /// Starts both services without waiting. Their callbacks meet in OnServiceInitialized.
        /// </summary>
        private void InitializeServices()
        {
            InitializeChatService();
            InitializeAchievementService();
        }

        private void InitializeChatService()
        {
            mInstrumentation.StartTimeScope("ChatService.Connect");

            // Uses the account session hash for the chat connection. The error path does not stop
            // the flow; it continues with a null chat.
            mChatService.Connect(mAccountSystemCommunication.SessionHash)
                .Then(OnChatServiceInitialized)
                .OnError(OnChatInitializeError);
        }

        private void InitializeAchievementService()
        {
            // The adapter is created before Initialize is called so the field is usable at once,
            // even though initialization completes later.
            mAchievementServiceAdapter = new AchievementServiceAdapter(
                mAchievementService,
                mMetaGameplayCommunicationAdapter.AccountHash);

            mInstrumentation.StartTimeScope("AchievementService.Initialize");
            mAchievementServiceAdapter.Initialize()
                .Then(p =>
                {
                    OnAchievementServiceAdapterInitialized();
                    Logger.Info("MetaController.OnMetaGameplayInitialized(): Achievement Service initialized!");
                })
                .OnError(p =>
                {
                    mInstrumentation.StopTimeScope("AchievementService.Initialize");
                    Logger.Error("{0}", p.Error.ToString());
                    // An achievement service failure is fatal: the error is shown and the
                    // application closes. The ready flag is never set, so OnAllServicesInitialized
                    // never runs on this path.
                    mErrorView.ShowErrorMessageAndCloseApplication(LocalizationManager.Instance.TranslateText("OkDialogue_AchievementNotAvailableMessage"));
                });
        }

        /// <summary>
        /// Gives the buy flow the view model factory and the instance's shop transaction service,
        /// which only exist after meta initialization.
        /// </summary>
        private void InitializeBuyFlowController()
        {
            mBuyFlowController.SetMetaGameplayViewModelFactory(mMetaGameplayViewModelFactory);
            mBuyFlowController.SetShopTransactionService(mMetaGameplayInstance.ShopTransactionService);
        }

        /// <summary>
        /// Forwards each completed achievement from the instance's adapter to the UI.
        /// </summary>
        private void OnAchievementCompleted(IAchievement achievement)
        {
            mMetaUserinterfaceController.OnAchievementCompleted(achievement);
        }

        /// <summary>
        /// A new account, one without AccountInitialized, gets a default master image. An existing
        /// account keeps its current one.
        /// </summary>
        private void OnFirstLogin()
        {
            if (mMetaGameplayInstance.AccountMetaDataController.AccountInitialized)
                return;

            IClientMasterImageViewModel clientMasterimageViewModel = mMetaGameplayViewModelFactory.CreateClientMasterImageViewModel();
            clientMasterimageViewModel.SetDefaultMasterImage();
        }

        /// <summary>
        /// Runs on achievement success. It builds the reward processor and claim handler from the
        /// now-available meta instance and static achievement data, then reports to the join point.
        /// </summary>
        private void OnAchievementServiceAdapterInitialized()
        {
            mInstrumentation.StopTimeScope("AchievementService.Initialize");
            mMetaUserinterfaceController.OnAchievementServiceInitialized(mAchievementServiceAdapter);
            // Set before OnServiceInitialized is called below, so this call can pass the join if
            // chat is already ready.
            mAchievementServiceAdapterInitialied = true;
                        
            AchievementRewardProcessor achievementRewardProcessor = new AchievementRewardProcessor(
                mMetaGameplayInstance.ProgressionRewardProcessor, 
                mStaticData.StaticMetagameplayData.Achievements);
            
            mClientAchievementClaimHandler = new ClientAchievementClaimHandler(
                mAchievementServiceAdapter, 
                mMetaGameplayCommunicationAdapter, 
                achievementRewardProcessor, 
                mMetaGameplayInstance.DailyQuestController, 
                mStaticData.StaticMetagameplayData);

            // The view model factory has no claim handler until this point.
            mMetaGameplayViewModelFactory.ClientAchievementClaimHandler = mClientAchievementClaimHandler;
            
            OnServiceInitialized();
        }

        /// <summary>
        /// Join point for the two parallel setups; whichever finishes second proceeds. For example,
        /// if chat finishes first, mChatViewModel is set but the flag is false, so it returns. When
        /// achievements then finish, both conditions hold and OnAllServicesInitialized runs once.
        /// </summary>
        private void OnServiceInitialized()
        {
            if (mChatViewModel == null || mAchievementServiceAdapterInitialied == false)
                return;

            OnAllServicesInitialized();
        }

        /// <summary>
        /// Success path of the chat connection. The session from the promise feeds both the chat
        /// view model and the friends list.
        /// </summary>
        private void OnChatServiceInitialized(IPromise<ISession> promise)
        {
            mInstrumentation.StopTimeScope("ChatService.Connect");
            mChatViewModel = mMetaGameplayViewModelFactory.CreateChat(promise.Value);
            // The friends list stands on the chat's session; after a chat error on the null chat's,
            // which has no friends (OnChatInitializeError).
            mFriendsList = new FriendsListController(promise.Value, mBaseConfiguration.MaximumAllowedFriends);
            OnServiceInitialized();
        }

        /// <summary>
        /// Chat failure is not fatal: a null chat replaces the real one, an error dialog with an
        /// empty close action is shown, and the join still proceeds.
        /// </summary>
        private void OnChatInitializeError(IPromise<ISession> promise)
        {
            mInstrumentation.StopTimeScope("ChatService.Connect");
            mChatViewModel = mMetaGameplayViewModelFactory.CreateNullChat();
            mFriendsList = new FriendsListController(mChatViewModel.Session, mBaseConfiguration.MaximumAllowedFriends);
            Logger.Error("{0}", promise.Error.ToString());
            mErrorView.ShowErrorMessage(LocalizationManager.Instance.TranslateText("OkDialogue_ChatSystemNotInitializedMessage"), () => {});
            OnServiceInitialized();
        }
                
        /// <summary>
        /// Final stage of initialization. It depends on both the chat and the achievement setup,
        /// which guarantees that mFriendsList, mChatViewModel and the claim handler exist.
        /// </summary>
        private void OnAllServicesInitialized()
        {
            mInstrumentation.StopTimeScope("InitializeServices");
            
            Memory.ReleaseUnusedAndGc();
            // Heartbeat handling restarts here, before the menu is entered. TransitionToMainMenu
            // pauses it again.
            mClientConnectionStateDispatcher.ResetAndResumeHeartBeat();
            
            MusicPlayerFactory.Instance.StartMenuMusic();

            // The own id is the meta gameplay account, which the chat session shares when it is
            // connected and the null chat does not know.
            Guid accountHash = new Guid(mMetaGameplayCommunicationAdapter.AccountHash);
            // Needs the chat channel view model from the meta UI controller and the friends list,
            // so it must come after both services have finished.
            mOtherPlayerViewModelFactory = new OtherPlayerViewModelFactory(
                mStaticData.StaticMetagameplayData,
                mMetaUserinterfaceController.MetaGameplayChatChannelViewModel,
                mFriendsList,
                mErrorView,
                accountHash,
                mMetaGameplayInstance.AccountMetaDataViewModel,
                RENSAREN.Core.Compability.Time.ATimeProvider.Current);

            // Built from the other-player factory just above, so the order of these two
            // constructions matters.
            mChallengeStatisticsObserver = new ChallengeStatisticsObserver(
                mOtherPlayerViewModelFactory,
                mAccountSystemCommunication,
                StatisticsEventLogger.Instance,
                mMetaGameplayInstance.AccountMetaDataController);

            mMetaUserinterfaceController.SetEntityId(mUserCredentials.EntityId);
            // Gives the UI the objects just built. InitializeTutorial follows, so mTutorialSystem
            // exists before Load is called below.
            mMetaUserinterfaceController.InitializeServices(mChatViewModel, mFriendsList, mOtherPlayerViewModelFactory, mChallengeStatisticsObserver);
            InitializeTutorial();
            
            // A new account gets the localized initial name, which is written to the server
            // adapter, the local account controller and the account system display name.
            if (!mMetaGameplayInstance.AccountMetaDataController.AccountInitialized)
            {
                string name = LocalizationManager.Instance.TranslateText("InitialPlayerName");
                mMetaGameplayCommunicationAdapter.UpdateAccountName(name);
                mMetaGameplayInstance.AccountMetaDataController.UpdateAccountName(name);
                mAccountSystemCommunication.SetDisplayName(name);
            }
            
            // Refreshes whatever master image is current, including the default one set in
            // OnFirstLogin.
            mMetaGameplayViewModelFactory.CreateClientMasterImageViewModel().RefreshMasterImage();

            long lastTutorialSavePoint = mMetaGameplayInstance.AccountMetaDataController.LastTutorialSavePoint;
            // The stored savepoint is a long and is cast to ulong for the name lookup and for
            // Load. A negative value would wrap, for example -1 becomes 18446744073709551615.
            Logger.Info("MetaController.OnAllServicesInitialized(): {0}", GameLogicIDsExtensions.FindStringNameForGameLogicId((ulong)lastTutorialSavePoint));

            InitializeAccountData();
            mTutorialSystem.Load((ulong) lastTutorialSavePoint);
            
            // A savepoint carrying SkipMainMenuOnLogin leaves the main menu unentered, so the
            // tutorial decides the first screen.
            if (!mTutorialSystem.HasSavepointFlag(TutorialTriggerFlag.SkipMainMenuOnLogin))
                mMetaUserinterfaceController.StartMainMenuEntering(true);

            // The mission controller receives its services last, after the tutorial and the menu
            // entry.
            mMissionController.OnServicesInitialized(mChatViewModel, mFriendsList, mOtherPlayerViewModelFactory, mAccountSystemCommunication, mMetaUserinterfaceController.AchievementPopupController);
        }

        /// <summary>
        /// Writes the localized initial name to the adapter, the account controller and the display
        /// name, but only while the account is not yet initialized.
        /// </summary>
        private void InitializeAccountData()
        {
            if (!mMetaGameplayInstance.AccountMetaDataController.AccountInitialized)
            {
                string name = LocalizationManager.Instance.TranslateText("InitialPlayerName");
                mMetaGameplayCommunicationAdapter.UpdateAccountName(name);
                mMetaGameplayInstance.AccountMetaDataController.UpdateAccountName(name);
                mAccountSystemCommunication.SetDisplayName(name);
            }
        }

        /// <summary>
        /// Public entry point: loads DefaultScene and starts login from its callback.
        /// </summary>
        public void Start()
        {
            mInstrumentation.StartTimeScope("DefaultScene.Load");
            mLevelStarter.Run("DefaultScene", OnDefaultSceneLoaded);
        }

        /// <summary>
        /// Login starts only once the default scene has loaded.
        /// </summary>
        private void OnDefaultSceneLoaded()
        {
            mInstrumentation.StopTimeScope("DefaultScene.Load");
            GetUserCredentialsAndLogin();
        }

        private void InitializeTutorial()
        {
            mTutorialSystem = mTutorialFactory.CreateTutorialSystem(mMetaGameplayInstance.AccountMetaDataController, new InvalidMissionTutorialActionReceiver());
            ((BuyFlowController)mBuyFlowController).TutorialSystem = mTutorialSystem;
            mMetaUserinterfaceController.TutorialSystem = mTutorialSystem;
        }

        /// <summary>
        /// Maps the configured gaming platform to an authentication type. Default and FacebookHack
        /// both show the login UI and differ only in the Facebook button. Any other value throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private void GetUserCredentialsAndLogin()
        {
            Logger.Info("MetaController.GetUserCredentialsAndLogin(): Logging in on platform: {0}.", mBaseConfiguration.GamingPlatform);

            switch (ClientRuntimePlatform.GetAuthenticationType(mBaseConfiguration.GamingPlatform))
            {
                case AuthenticationType.Steam:
                    SteamLogin();
                    break;
                case AuthenticationType.SSO:
                    SingleSignOnLogin();
                    break;
                case AuthenticationType.Mobile:
                    MobileLogin();
                    break;
                case AuthenticationType.Default:                
                    ShowLoginUi(false);
                    break;
                case AuthenticationType.FacebookHack:                    
                    ShowLoginUi(true);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Single sign-on route: fetches external login parameters and then logs in with their
        /// session hash.
        /// </summary>
        private void SingleSignOnLogin()
        {
            mInstrumentation.StartTimeScope("SingleSignOn.LoginDataReceive");
            // If the promise fails, the error is shown and the application closes.
            IPromise<ExternalLoginParameters> promise = new SingleSignOnUtility(new SingleSignOnProxy()).RetrieveSingleSignOnData();
            promise.Then(p => HandleSingleSignOnResult(p.Value))
                .OnError(p =>
                {
                    mInstrumentation.StopTimeScope("SingleSignOn.LoginDataReceive");
                    mMetaUserinterfaceController.ShowErrorAndCloseApplication(LocalizationHelper.GetAutoLoginErrorMessage(p.Error.Message));
                    Logger.Error(p.Error.ToString());
                });
        }

        /// <summary>
        /// The login call and the shop replacement are independent: the shop is switched to a
        /// RenterioHardCurrencyShop with the top-up URL even if the session-hash login later fails.
        /// </summary>
        private void HandleSingleSignOnResult(ExternalLoginParameters parameters)
        {
            mInstrumentation.StopTimeScope("SingleSignOn.LoginDataReceive");
            // Success is only logged here. A failure shows the auto-login error and closes the
            // application.
            mAccountSystemCommunication.LoginWithSessionHash(parameters.SessionHash)
                .Then(p => Logger.Info("MetaController.HandleSingleSignOnResult(): Single Sign On Authentication success."))
                .OnError(OnAutoLoginError);

            mBuyFlowController.SetHardCurrencyShop(new RenterioHardCurrencyShop(parameters.TopupUrl));

            Logger.Info(parameters.ToString());
        }

        /// <summary>
        /// Steam route. The cast requires the platform data provider to implement
        /// ISteamDataProvider; otherwise it throws InvalidCastException.
        /// </summary>
        private void SteamLogin()
        {
            ISteamDataProvider steamDataProvider = (ISteamDataProvider)mGamingPlatformDataProvider;
            if (steamDataProvider.IsSteamAvailable == false) 
            {
                // When Steam is unavailable, no ticket is requested. A promise carrying an
                // exception with the message SteamUnavailable goes straight to the shared Steam
                // error handler, which closes the application.
                OnSteamAuthenticationError(
                    new Promise<bool>(false)
                        .Set(new Exception("SteamUnavailable")));
                            
                return;
            }

            SteamAuthenticationTicketUtility steamAuthenticationTicketUtility = new SteamAuthenticationTicketUtility(mGamingPlatformDataProvider);
            mInstrumentation.StartTimeScope("Steam.GetAuthenticationToken");
            steamAuthenticationTicketUtility.GetAuthenticationTicket(OnSteamAuthenticationTicketReceived);
        }

        /// <summary>
        /// The ticket callback authenticates with the account system. Success is only logged;
        /// failure goes to the Steam error handler.
        /// </summary>
        private void OnSteamAuthenticationTicketReceived(string steamAuthenticationTicket)
        {
            mInstrumentation.StopTimeScope("Steam.GetAuthenticationToken");
            IPromise<bool> promise = mAccountSystemCommunication.AuthenticateAndLoginSteam(steamAuthenticationTicket);
            promise.Then(p =>Logger.Info("MetaController.OnSteamAuthenticationTicketReceived(): Authentication success: {0}", p.Value))
                .OnError(OnSteamAuthenticationError);
        }

        /// <summary>
        /// Used for both the unavailable case and failed authentication. It builds the message from
        /// the error text, then closes the application.
        /// </summary>
        private void OnSteamAuthenticationError(IPromise<bool> promise)
        {
            mMetaUserinterfaceController.ShowErrorAndCloseApplication(LocalizationHelper.GetLoginWithSteamErrorMessage(promise.Error.Message));            
            Logger.Error(promise.Error.ToString());
        }

        /// <summary>
        /// The loading screen is disposed first so the login scene is visible. SetData follows Show
        /// and hands the account system plus the Facebook button switch to the scene.
        /// </summary>
        private void ShowLoginUi(bool showFacebookButton)
        {
            mLoadingScreenManager.Dispose();
            mLoginAndRegisterScene.Show();
            mLoginAndRegisterScene.SetData(mAccountSystemCommunication, showFacebookButton);
        }

        /// <summary>
        /// Mobile route: logs Unity's device unique identifier, then logs in through the account
        /// system. Failures close the application with the auto-login message.
        /// </summary>
        private void MobileLogin()
        {
            Logger.Info("MetaController.MobileLogin(): DeviceID: {0}", SystemInfo.deviceUniqueIdentifier);
            mAccountSystemCommunication.MobileLogin()
                .Then(p => Logger.Info("MetaController.MobileLogin(): Mobile Authentication success."))
                .OnError(OnAutoLoginError);
        }

        /// <summary>
        /// Shared by the single sign-on and mobile routes for fatal login failures.
        /// </summary>
        private void OnAutoLoginError(IPromise<bool> promise)
        {
            mMetaUserinterfaceController.ShowErrorAndCloseApplication(LocalizationHelper.GetAutoLoginErrorMessage(promise.Error.Message));            
            Logger.Error(promise.Error.ToString());
        }

        /// <summary>
        /// Cleans up the tutorial before a mission starts, then bundles adapter, meta instance,
        /// connection dispatcher, tutorial system and end-transition controller into mission data.
        /// </summary>
        private void OnMissionInstanceReceived(object sender, RENSAREN.Client.Interfaces.Events.MissionInstanceReceivedEventArgs e)
        {
            mTutorialSystem.Cleanup();

            MissionInstanceData missionInstanceData = MissionInstanceData.CreateFromMissionInstanceReceivedEventArgs(
                e,
                mMetaGameplayCommunicationAdapter,
                mMetaGameplayInstance,
                mClientConnectionStateDispatcher,
                mTutorialSystem, 
                MissionEndTransitionController);
            mMissionController.StartMission(missionInstanceData, 
                mMetaUserinterfaceController, 
                mMetaGameplayInstance.ClientMasterImageViewModel);
            // Memory.ReleaseUnusedAndGc is called after the mission start is requested, as it is
            // after the main menu and service setup.
            Memory.ReleaseUnusedAndGc();
        }

        /// <summary>
        /// Return path from a mission: the heartbeat is paused and the tutorial reloaded from the
        /// stored savepoint. If SkipMainMenuOnLogin is set, DefaultScene is not loaded, so
        /// OnMainMenuSceneLoaded does not resume the heartbeat.
        /// </summary>
        public void TransitionToMainMenu()
        {
            mClientConnectionStateDispatcher.PauseHeartBeat();
            mTutorialSystem.Load((ulong) mMetaGameplayInstance.AccountMetaDataController.LastTutorialSavePoint);
            if (!mTutorialSystem.HasSavepointFlag(TutorialTriggerFlag.SkipMainMenuOnLogin)) 
                mLevelStarter.Run("DefaultScene", OnMainMenuSceneLoaded);

            Memory.ReleaseUnusedAndGc();
        }

        public IMissionEndTransitionController MissionEndTransitionController { private get; set; }

        /// <summary>
        /// Runs after DefaultScene reloads: resumes the heartbeat, restarts menu music and enters
        /// the main menu with false, whereas first login passes true.
        /// </summary>
        private void OnMainMenuSceneLoaded()
        {
            mClientConnectionStateDispatcher.ResetAndResumeHeartBeat();
            MusicPlayerFactory.Instance.StartMenuMusic();
            mMetaUserinterfaceController.StartMainMenuEntering(false);
        }

        /// <summary>
        /// Undoes the constructor's registrations and subscriptions. The null checks cover objects
        /// that only exist if login, meta initialization or chat setup got that far.
        /// </summary>
        public void Dispose()
        {
            if(mFriendsList != null)
                mFriendsList.Dispose();

            mApplicationPauseRegistry.Unregister(mBuyFlowController);
            mApplicationFocusRegistry.Unregister(mBuyFlowController);
            // The buy flow is unregistered from pause and focus before it is disposed.
            mBuyFlowController.Dispose();
            mMetaGameplayCommunicationAdapter.OnMissionInstanceReceived -= OnMissionInstanceReceived;
            mMetaGameplayCommunicationAdapter.OnMetaGameplayInitialized -= OnMetaGameplayInitialized;
            if (mMetaGameplayInstance != null)
                mMetaGameplayInstance.AchievementServiceAdapter.OnAchievementCompleted -= OnAchievementCompleted;
            mClientConnectionStateDispatcher.OnSoftDisconnected -= mMetaUserinterfaceController.OnSoftDisconnected;
            mClientConnectionStateDispatcher.OnReconnected -= mMetaUserinterfaceController.OnReconnected;
            mClientConnectionStateDispatcher.OnHardDisconnected -= mMetaUserinterfaceController.OnHardDisconnected;
            mMetaUserinterfaceController.Dispose();
            if (mChatViewModel != null)
                mChatViewModel.Dispose();
        }
    }
}
