/*
 * Drives the client's metagame screens. It builds the main menu and the scenes around it (border,
 * player bar, chat, settings, challenge dialogs and notifications), opens launchers, loadout,
 * shop, leaderboard, profile and rotation viewers on demand, and closes them again. Runtime
 * services arrive through InitializeServices, OnMetaGameplayInitialized and
 * OnAchievementServiceInitialized, and the transition context receives this controller.
 * StartMainMenuEntering then builds the main menu view model and runs a queue of transition steps.
 * Fullscreen windows are entered through OnShowFullscreenWindow, which hides the menu and side
 * scenes, and left through OnCloseFullscreenWindow, which shows them again. A shared observable
 * flag records whether the end-of-tutorial achievement is complete and claimed, and rotation,
 * loadout, shop and profile view models receive it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using JetBrains.Annotations;
using RENSAREN.Client.Interfaces;
using RENSAREN.Client.Interfaces.APlayLibraries.Containment;
using RENSAREN.Client.Interfaces.Configuration;
using RENSAREN.Client.Interfaces.Instrumentations;
using RENSAREN.Client.Interfaces.RuntimePlatforms;
using RENSAREN.Client.Interfaces.Tutorial;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.UserInterface.ChatScene;
using RENSAREN.Client.Interfaces.UserInterface.MainGoalDisplayScene;
using RENSAREN.Client.Interfaces.UserInterface.MainMenuScene;
using RENSAREN.Client.Interfaces.UserInterface.MetaUiBorderScene;
using RENSAREN.Client.Interfaces.UserInterface.Paging;
using RENSAREN.Client.Interfaces.UserInterface.PlayerBarScene;
using RENSAREN.Client.Interfaces.UserInterface.PlayerProfileScene;
using RENSAREN.Client.Interfaces.UserInterface.SettingsScene;
using RENSAREN.Client.Interfaces.UserInterface.ViewModels.MetaUI.Content;
using RENSAREN.Client.Interfaces.ViewModels;
using RENSAREN.Client.Interfaces.ViewModels.Common;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Loadout;
using RENSAREN.Client.Transitioning;
using RENSAREN.Client.Transitioning.MainMenu;
using RENSAREN.Client.UserInterface.LoadoutScene;
using RENSAREN.Client.UserInterface.Paging;
using RENSAREN.Client.UserInterface.Utilities;
using RENSAREN.Client.UserInterface.ViewModels.Common;
using RENSAREN.Client.UserInterface.ViewModels.MetaUI;
using RENSAREN.Client.UserInterface.ViewModels.MetaUI.Content;
using RENSAREN.Client.UserInterface.ViewModels.MetaUI.Loadout;
using RENSAREN.ServerClientCommons.Interfaces.GameLogic;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.StaticGameData;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Leagues;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Progression;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;
using Dalvevio.AccountSystem.Interfaces;
using RENSAREN.Client.Metagameplay.Shop;
using Dalvevio.Core.Unity;
using Dalvevio.Unity;
using Dalvevio.Unity.Facebook.Core;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.LocalizationManagment;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.Metagameplay;
using RENSAREN.Client.Interfaces.Metagameplay.Friends;
using RENSAREN.Client.Interfaces.UserInterface.CasualLauncherScene;
using RENSAREN.Client.Interfaces.UserInterface.ChallengeDialogScene;
using RENSAREN.Client.Interfaces.UserInterface.CouponClaimScene;
using RENSAREN.Client.Interfaces.UserInterface.CouponScene;
using RENSAREN.Client.Interfaces.UserInterface.DailyQuestDialogScene;
using RENSAREN.Client.Interfaces.UserInterface.LeaderboardScene;
using RENSAREN.Client.Interfaces.UserInterface.LeagueLauncherScene;
using RENSAREN.Client.Interfaces.UserInterface.LeagueScene;
using RENSAREN.Client.Interfaces.UserInterface.LoadoutScene;
using RENSAREN.Client.Interfaces.UserInterface.NewsWindowScene;
using RENSAREN.Client.Interfaces.UserInterface.PlayerDisconnectScene;
using RENSAREN.Client.Interfaces.UserInterface.PlayerStatusMessageScene;
using RENSAREN.Client.Interfaces.UserInterface.RateTheGameScene;
using RENSAREN.Client.Interfaces.UserInterface.ReceivedChallengesDialogScene;
using RENSAREN.Client.Interfaces.UserInterface.SurvivalModeLauncherScene;
using RENSAREN.Client.Interfaces.UserInterface.AccountNameScene;
using RENSAREN.Client.UserInterface.ShopScene;
using RENSAREN.Client.UserInterface.TutorialScene;
using RENSAREN.Core.Compability.Interfaces.Timing;
using RENSAREN.Core.Compability.Interfaces.Trigger;
using RENSAREN.Core.Compability.Logging;
using RENSAREN.Core.Compability.Time;
using RENSAREN.Core.Compability.Timing;
using Dalvevio.Core.Compatibility;
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.Core.Compatibility.Promises;
using RENSAREN.Client;
using RENSAREN.Client.UserInterface.InfoScene;
using RENSAREN.Client.UserInterface.Observables;
using RENSAREN.ServerClientCommons.Metagameplay;
using RENSAREN.UnityCommons.Interfaces.Utilities;
using Dalvevio.Shop.Shared.DataTransferObjects;

namespace RENSAREN.Client.Metagameplay
{
	/// <summary>
	/// Handles the user interface of the metagame state.
	/// </summary>
	public class MetaUserinterfaceController : IMetaUserinterfaceController, IDisposable, IDynamicWindowController
	{
		private const string DEFAULT_CHANNEL_NAME = "Default";
		private const string METAGAMEPLAY_CHANNEL_NAME = "MetaGameplay";
		/// <summary>
		/// Passed to ChallengeController as its limit for incoming challenge requests.
		/// </summary>
		private const int MAX_INCOMING_CHALLENGE_REQUESTS = 3;

		/// <summary>
		/// These observable holders exist from construction, so scenes can bind to them before the
		/// chat channels are joined; the join callbacks fill in their values later.
		/// </summary>
		private readonly IObservableVariable<IChatChannelViewModel> mDefaultChatChannelViewModel = new ObservableChatChannelViewModel();
		private readonly IObservableVariable<IChatChannelViewModel> mMetaGameplayChatChannelViewModel = new ObservableChatChannelViewModel();
		private readonly IObservableVariable<IFriendsListViewModel> mFriendsListViewModel = new ObservableFriendsListViewModel();
		private readonly IObservableVariable<IIncomingChallengeRequestsViewModel> mIncomingChallengeRequestsViewModel = new ObservableIncomingChallengeRequestsViewModel();
		private readonly League mCurrentLeague;
		private readonly IErrorView mErrorView;
		private readonly ILeagueSeasonCalculator mLeagueSeasonCalculator;
		private readonly IScriptedMissionController mScriptedMissionController;
		private readonly IRemoteFileLoader mRemoteFileLoader;
		private readonly IOkDialogViewModel mSendErrorViewModel;
		private readonly IStaticData mStaticData;
		private readonly ITutorialSystem mTutorialSystem;
		private readonly IMetagameplayUserinterfaceFactory mMetaGameplayUserInterfaceFactory;
		private readonly IMetaGameplayViewmodelFactory mMetaGameplayViewmodelFactory;
		private readonly IAPlayContainment mAPlayContainment;
		private readonly IUpdateDispatcher mUpdateDispatcher;
		private readonly BuyFlowController mBuyFlowController;
		private ISettingsScene mSettingsScene;
		private IChatScene mChat;
		private IChatViewModel mChatViewModel;
		private string mEntityId;
		private IMainMenuScene mMainMenu;
		private IMatchMakingViewModel mMatchMakingViewModel;
		private IMetaGameplayInstance mMetaGameplayInstance = null;
		private IAccountNameScene mNameChangeScene;
		private IPlayerBarScene mPlayerBarScene;
		private IPlayerProfileScene mPlayerProfileScene;
		private IClientMasterImageViewModel mMasterImageViewModel;
		private readonly IUserInterfaceElementFactory mUserInterfaceElementFactory;
		private readonly IMetaUserInterfaceActionQueueController mMetaUserInterfaceActionQueueController;
		private readonly BaseConfiguration mBaseConfiguration;
		/// <summary>
		/// Starts false and becomes true only in HandleTutorialEndAchievement. Once true, it is
		/// never set back. The same instance is handed to several view models, so they see the
		/// change.
		/// </summary>
		private readonly ObservableBool mTutorialFinished;
		private IAchievementServiceAdapter mAchievementServiceAdapter;
		private IPlayerDisconnectScene mDisconnectScene;
		/// <summary>
		/// Non-null only while a rotation viewer is open. CheckAndShowRotationScenes uses it to
		/// avoid opening a second one.
		/// </summary>
		private IRotationViewer mRotationViewer;
		private IAchievementPopupController mAchievementPopupController;
		private IMainGoalDisplayViewModel mMainGoalDisplayViewModel;
		private IMainGoalDisplayScene mMainGoalDisplayScene;
		private readonly IRuntimePlatform mRuntimePlatform;
		private readonly long mEndTutorialAndStartRotationAchievementServiceId;
		private IChallengeController mChallengeController;
		private IFriendsListController mFriendsList;
		private IReceivedChallengesDialogScene mReceivedChallengesDialogScene;
		private IChallengeDialogScene mChallengeDialogScene;
		private readonly IMatchmakingSearchViewModelFactory mServiceMatchmakingFactory;
		private readonly IMetaGameplayCommunicationAdapter mMetaGameplayCommunicationAdapter;
		private readonly IAccountSystemCommunication mAccountSystem;
		private readonly BaseConfiguration mConfiguration;
		private readonly LoadingScreenManager mLoadingScreenManager;
		private readonly IInstrumentation mInstrumentation;
		private readonly IUIContext mUIContext;
		private IOtherPlayerViewModelFactory mOtherPlayerViewModelFactory;
		private IChallengeRequestObserver mChallengeStatisticsObserver;
		private IInventoryNotificationViewModel mInventoryNotification;
		private MainMenuViewModel mMainMenuViewModel;
		private ChallengeMatchHandler mChallengeMatchHandler;


		/// <summary>
		/// Must be set before CreateMainMenu, ShowNameChangeDialog with a non-zero trigger, and
		/// StartMainMenuEntering, because each of them reads it.
		/// </summary>
		public IReactiveTutorialSystem TutorialSystem { private get; set; }


		/// <summary>
		/// Only stores dependencies and creates state that needs no runtime service. Chat, friends,
		/// achievements and the metagame instance are supplied later through the Initialize/On...
		/// methods.
		/// </summary>
		public MetaUserinterfaceController(
			[NotNull] ITutorialSystem tutorialSystem,
			IMetaGameplayViewmodelFactory metaGameplayViewmodelFactory,
			IMetagameplayUserinterfaceFactory metaGameplayUserInterfaceFactory,
			IErrorView errorView,
			IRemoteFileLoader remoteFileLoader,
			IStaticData staticData, ILeagueSeasonCalculator leagueSeasonCalculator, IScriptedMissionController scriptedMissionController, IAPlayContainment aPlayContainment, IUpdateDispatcher updateDispatcher, BuyFlowController buyFlowController,
			IUserInterfaceElementFactory uiFactory,
			IMetaUserInterfaceActionQueueController metaUserInterfaceActionQueueController, BaseConfiguration baseConfiguration,
			[NotNull] IRuntimePlatform runtimePlatform,
			IMatchmakingSearchViewModelFactory serviceMatchmakingFactory,
			IMetaGameplayCommunicationAdapter metaGameplayCommunicationAdapter,
			IAccountSystemCommunication accountSystem,
			BaseConfiguration configuration,
			LoadingScreenManager loadingScreenManager,
			IInstrumentation instrumentation,
			IUIContext uiContext
			)
		{
			mRuntimePlatform = runtimePlatform;
			mServiceMatchmakingFactory = serviceMatchmakingFactory;
			mMetaGameplayCommunicationAdapter = metaGameplayCommunicationAdapter;
			mAccountSystem = accountSystem;
			mConfiguration = configuration;
			mMetaUserInterfaceActionQueueController = metaUserInterfaceActionQueueController;
			mBaseConfiguration = baseConfiguration;
			mUserInterfaceElementFactory = uiFactory;
			mAPlayContainment = aPlayContainment;
			mUpdateDispatcher = updateDispatcher;
			mBuyFlowController = buyFlowController;
			mStaticData = staticData;
			mLeagueSeasonCalculator = leagueSeasonCalculator;
			mScriptedMissionController = scriptedMissionController;
			mRemoteFileLoader = remoteFileLoader;
			// The league is read once here. OnOpenLeagueWindow always computes the current season
			// from this cached value.
			mCurrentLeague = staticData.StaticMetagameplayData.CurrentLeague;
			mErrorView = errorView;
			mTutorialSystem = tutorialSystem;
			mMetaGameplayViewmodelFactory = metaGameplayViewmodelFactory;
			mMetaGameplayUserInterfaceFactory = metaGameplayUserInterfaceFactory;
			mLoadingScreenManager = loadingScreenManager;
			mInstrumentation = instrumentation;
			mUIContext = uiContext;
			// The send-error dialog model is created once and reused by every DisplaySendError
			// call. Its close action destroys the OK dialog through the UI factory.
			mSendErrorViewModel = mMetaGameplayViewmodelFactory.CreateSendError(mMetaGameplayUserInterfaceFactory.Destroy<IOkDialogViewModel>);

			// Paired with the unsubscription in Dispose, so tutorials stop being presented once
			// this controller is disposed.
			mTutorialSystem.PresentTutorial += OnPresentTutorial;

			mTutorialFinished = new ObservableBool(false);
			// The ID of the achievement that marks the tutorial end. HandleTutorialEndAchievement
			// and OnAchievementServiceInitialized compare achievements against it.
			mEndTutorialAndStartRotationAchievementServiceId = GameDataAchievementUtility.GetEndTutorialStartRotationAchievementId(mStaticData);
		}

		/// <summary>
		/// Requires OnMetaGameplayInitialized to have run, because the coupon redeemer comes from
		/// the metagame instance. The scene disposes itself when hidden.
		/// </summary>
		public void OpenCouponScene(Action onFinished)
		{
			ICouponScene instance = mMetaGameplayUserInterfaceFactory.CreateCouponScene();
			instance.SetData(mMetaGameplayUserInterfaceFactory.CreateCouponClaimScene, mMetaGameplayInstance.ClientCouponRedeemer, onFinished);
			instance.DisposeOnHide();
			instance.Show();
		}

		/// <summary>
		/// Builds the view models the main menu needs and wires the menu's launcher callbacks to
		/// this controller's methods. It needs the metagame instance and the achievement adapter to
		/// be set already, and it must run before CreateMainMenu and OpenDailyQuestOverview, which
		/// read mMainMenuViewModel.
		/// </summary>
		private void PrepareMainMenu()
		{
			mInventoryNotification = mMetaGameplayViewmodelFactory.CreateInventoryNotification();
			mMasterImageViewModel = mMetaGameplayViewmodelFactory.CreateClientMasterImageViewModel();
			mMasterImageViewModel.RefreshMasterImage();
			// Looks up the unlock requirement with this fixed ID. Its ShowOnAchievement value is
			// dereferenced directly on the next line, so the requirement must exist in the static
			// data.
			AchievementFeatureUnlockRequirement dailyQuestFeatureData = mStaticData.StaticMetagameplayData.AchievementFeatureUnlockRequirementData
													.FirstOrDefaultAotCompatible(a => a.ID == 1572883);
			long dailyQuestsUnlockPointAchievementId = dailyQuestFeatureData.ShowOnAchievement;
			mMainGoalDisplayViewModel = mMetaGameplayViewmodelFactory.CreateMainGoalDisplayViewModel(mAchievementServiceAdapter, dailyQuestsUnlockPointAchievementId);

			// The menu's button actions are assigned as delegates. Opening the league, casual or
			// survival launcher, the loadout, the shop or the leaderboard from the menu therefore
			// always goes through the methods below.
			mMainMenuViewModel = new MainMenuViewModel(
				mMetaGameplayViewmodelFactory.CreateFactionTrophyOverviewViewModel(),
				mMetaGameplayInstance.InventoryViewModel,
				mMetaGameplayViewmodelFactory.CreateLeagueViewModel(),
				mMetaGameplayViewmodelFactory.CreateDailyQuestOverview(),
				mMetaGameplayViewmodelFactory.CreateAchievementListViewModel(),
				mFriendsListViewModel,
				mMainGoalDisplayViewModel,
				mMasterImageViewModel,
				mMetaGameplayViewmodelFactory.GetPlayerViewModel(),
				OpenCouponScene,
				mMetaGameplayUserInterfaceFactory.ShowComingSoonDialog,
				mMetaGameplayInstance.AchievementServiceAdapter,
				mStaticData.StaticMetagameplayData.AchievementFeatureUnlockRequirementData,
				mStaticData.StaticMetagameplayData.SavePointFeatureUnlockRequirementData,
				mStaticData.StaticMetagameplayData.Achievements,
				mStaticData.PresentationData,
				mMetaGameplayUserInterfaceFactory.ShowMapRequirementNotfulfilledScreen,
				mStaticData.Globals.ScriptedMissionData.ScriptedMissions,
				mMetaGameplayInstance.AccountMetaDataViewModel,
				ShowNameChangeDialogAndSkipTutorial)
			{
				ShowLeagueLauncher = OnOpenLeagueWindow,
				ShowCasualLauncher = OnOpenCasualWindow,
				ShowSurvivalModeLauncher = OnOpenSurvivalModeWindow,
				ShowLoadout = CreateLoadoutUi,
				ShowShop = CreateItemShopUi,
				ShowLeaderboard = CreateLeadedboardUi
			};
		}

		/// <summary>
		/// Requires InitializeServices (chat session, friends list, observers),
		/// OnAchievementServiceInitialized (popup controller) and PrepareMainMenu to have run. The
		/// order inside matters: the received-challenges scene and the settings scene are created
		/// before mPlayerBarScene.SetData receives them.
		/// </summary>
		public void CreateMainMenu([NotNull] RotationInformationDto rotationInformation)
		{
			// The challenge controller and its request factory share the chat session, and
			// requests time out after the configured ChallengeTimeout. The statistics observer is
			// attached immediately, so it sees every request.
			mChallengeController = new ChallengeController(mChatViewModel.Session, mUpdateDispatcher, new ChallengeRequestFactory(mChatViewModel.Session, mBaseConfiguration.ChallengeTimeout), MAX_INCOMING_CHALLENGE_REQUESTS);
			mChallengeController.AddObserver(mChallengeStatisticsObserver);
			mChallengeMatchHandler = new ChallengeMatchHandler(CreateFriendlyChallengeLoadoutUi, OnFriendlyMatchDeclined, mMetaGameplayCommunicationAdapter, mUpdateDispatcher, mBaseConfiguration, mChallengeController);
			CreateMainGoalDisplay(rotationInformation);
			CreateIncomingChallengeDialogScene();
			CreateNotificationsScene();

			IMetaUiBorderScene borderScene = mMetaGameplayUserInterfaceFactory.CreateMetaUiBorder();
			borderScene.Show();
			mMainMenu = mMetaGameplayUserInterfaceFactory.CreateMainMenu(mMainMenuViewModel, OpenPlayerProfile, mScriptedMissionController.StartScriptedMission, TutorialSystem.Fire, mMainGoalDisplayScene, mInventoryNotification, OpenDailyQuestOverview, mMetaGameplayViewmodelFactory.CreateBalanceViewModels(), rotationInformation, mAchievementServiceAdapter);

			mPlayerBarScene = mMetaGameplayUserInterfaceFactory.CreatePlayerBarScene(mMetaGameplayViewmodelFactory.GetPlayerViewModel());
			mSettingsScene = mMetaGameplayUserInterfaceFactory.CreateSettingsScene(SettingsSceneViewModel.CreateSettingsSceneViewModel());

			// Both channel joins are started here without waiting. The chat scene binds to the
			// observable default channel, which is filled when the join resolves.
			JoinDefaultChatChannels();
			mChat = mMetaGameplayUserInterfaceFactory.CreateChat(DisplaySendError, mDefaultChatChannelViewModel);
			mPlayerBarScene.SetData(mChat, mMetaGameplayInstance.AccountMetaDataViewModel, OpenPlayerProfile, mMasterImageViewModel, mDefaultChatChannelViewModel, mBuyFlowController.OpenHardCurrencyShop, mBuyFlowController.HardCurrencyBalanceViewModel, mSettingsScene, mReceivedChallengesDialogScene, mIncomingChallengeRequestsViewModel);
			mSettingsScene.SetData(LocalizationManager.Instance.TranslateText("QuitGame"), ClientRuntimePlatform.Instance.IsMobile);
			// Achievement popups are resumed only after the menu scenes exist.
			mAchievementPopupController.Continue();
		}

		/// <summary>
		/// The scene disposes itself on hide, and the caller's onClose runs through the Hidden
		/// event. It reuses the daily quest view model that PrepareMainMenu created.
		/// </summary>
		public void OpenDailyQuestOverview(Action onClose)
		{
			IDailyQuestDialogScene dailyQuestScene = mMetaGameplayUserInterfaceFactory.CreateDailyQuestOverview();
			dailyQuestScene.DisposeOnHide();
			dailyQuestScene.Hidden += onClose;
			dailyQuestScene.SetData(mMainMenuViewModel.DailyQuestOverviewViewModel, mMetaGameplayViewmodelFactory.CreateBalanceViewModels());
			dailyQuestScene.Show();
		}

		/// <summary>
		/// The notification scene is not kept in a field. Registering it with the factory ties its
		/// disposal to the factory's own Dispose, which runs from this controller's Dispose.
		/// </summary>
		private void CreateNotificationsScene()
		{
			IPlayerStatusMessageScene playerStatusMessageScene =
				mUserInterfaceElementFactory.CreateNotificationScene(
					new NotificationCenterViewModel(mFriendsList, mAccountSystem, mOtherPlayerViewModelFactory, mChallengeController));
			mMetaGameplayUserInterfaceFactory.RegisterForDisposal(playerStatusMessageScene);
		}

		/// <summary>
		/// The two joins succeed or fail independently. A failure shows a localized dialog and logs
		/// the error, and leaves that channel's observable unset.
		/// </summary>
		private void JoinDefaultChatChannels()
		{
			mChatViewModel.JoinChannel(DEFAULT_CHANNEL_NAME).Then(p => mDefaultChatChannelViewModel.Value = p.Value).OnError(p =>
				{
					mErrorView.ShowErrorMessage(LocalizationManager.Instance.TranslateText("OkDialogue_ChatServiceNotAvailableMessage"), () => { }, LocalizationManager.Instance.TranslateText("OkDialogue_ChatServiceNotAvailableTitle"));
					Logger.Warning("Chatservice not available due to error on joining channel: {0}", DEFAULT_CHANNEL_NAME);
					Logger.Error("Error joining chat: {0}", p.Error);
				});

			// Only a successful metagame join creates the friends list and the outgoing challenge
			// dialog. If this join fails, mChallengeDialogScene stays null, which is why
			// OnShowFullscreenWindow checks it.
			mChatViewModel.JoinChannel(METAGAMEPLAY_CHANNEL_NAME).Then(p => OnMetaGameplayChatChannelJoined(p.Value)).OnError(p =>
				{
					mErrorView.ShowErrorMessage(LocalizationManager.Instance.TranslateText("OkDialogue_ChallengeServiceNotAvailableMessage"), () => { }, LocalizationManager.Instance.TranslateText("OkDialogue_ChallengeServiceNotAvailableTitle"));
					Logger.Warning("Chatservice not available due to error on joining channel: {0}", METAGAMEPLAY_CHANNEL_NAME);
					Logger.Error("Error joining chat: {0}", p.Error);
				});
		}

		/// <summary>
		/// Runs whenever the metagame channel is joined. It publishes the channel, builds a friends
		/// list bound to it, and then sets up the challenge dialogs that depend on that channel.
		/// </summary>
		private void OnMetaGameplayChatChannelJoined(IChatChannelViewModel chatChannelViewModel)
		{
			mMetaGameplayChatChannelViewModel.Value = chatChannelViewModel;
			mFriendsListViewModel.Value = mMetaGameplayViewmodelFactory.CreateFriendsList(mFriendsList, chatChannelViewModel);
			CreateOutgoingChallengeDialogScene();
		}

		/// <summary>
		/// The rotation already fetched for the main menu is wrapped in a promise that is set
		/// immediately, so CheckAndShowRotationScenes can read its Value. Each time the main goal
		/// display is hidden, the rotation check runs again with a no-op close callback.
		/// </summary>
		private void CreateMainGoalDisplay(RotationInformationDto rotationInformation)
		{
			mMainGoalDisplayScene = mMetaGameplayUserInterfaceFactory.CreateMainGoalDisplayScene();
			var rotation = new Promise<RotationInformationDto>().Set(rotationInformation);
			mMainGoalDisplayScene.Hidden += () =>
				CheckAndShowRotationScenes(rotation, () => { });
		}

		/// <summary>
		/// The incoming-challenges view model assigned here is the observable already handed to the
		/// player bar in CreateMainMenu. Assigning its value updates the player bar's binding
		/// without recreating the scene.
		/// </summary>
		private void CreateOutgoingChallengeDialogScene()
		{
			mIncomingChallengeRequestsViewModel.Value = mMetaGameplayViewmodelFactory.CreateIncomingChallengesViewModel(mChallengeController, mOtherPlayerViewModelFactory);
			var challengeDialog = mMetaGameplayViewmodelFactory.CreateOutgoingChallengeRequestViewModel(mChallengeController, mOtherPlayerViewModelFactory);
			mChallengeDialogScene = mMetaGameplayUserInterfaceFactory.CreateChallengeDialogScene(challengeDialog, mErrorView, mConfiguration.ChallengeTimeout);
			mChallengeDialogScene.Show();
		}

		private void CreateIncomingChallengeDialogScene()
		{
			mReceivedChallengesDialogScene = mMetaGameplayUserInterfaceFactory.CreateReceivedChallengesDialogScene();
		}

		/// <summary>
		/// The save callback skips the tutorial on the server and updates the account name on the
		/// server and locally. Close trigger 0 means no tutorial trigger fires when the dialog
		/// closes (see ShowNameChangeDialog).
		/// </summary>
		private void ShowNameChangeDialogAndSkipTutorial()
		{
			ShowNameChangeDialog(name =>
				{
					mAPlayContainment.MetaGameplayCommunicationAdapter.SkipTutorial();
					mMetaGameplayCommunicationAdapter.UpdateAccountName(name);
					mMetaGameplayInstance.AccountMetaDataController.UpdateAccountName(name);
				},
				"YUNOLIKETUTORIAL",
				0);
			// Runs right after the dialog is shown, not after the name is saved. CreateLoadoutUi
			// compares LastTutorialSavePoint against this same value, so after this call it shows
			// the last tutorial part.
			mMetaGameplayInstance.AccountMetaDataController.UpdateCurrentTutorialSavePoint(1640300);
			Logger.Warning("MetaUserinterfaceController.ShowNameChangeDialogAndSkipTutorial(): Tutorial was skipped.");
		}

		/// <summary>
		/// Returns an unset promise at once. The window is created only when the action queue runs
		/// the queued automatic action, and that is when the promise is set.
		/// </summary>
		public IPromise<IDynamicWindowScene> CreateDynamicWindow(ulong windowId, ulong contentId, ITriggerableElement triggerableElement)
		{
			Promise<IDynamicWindowScene> result = new Promise<IDynamicWindowScene>();
			mMetaUserInterfaceActionQueueController.QueueAutomaticAction(() =>
				result.Set(mUserInterfaceElementFactory.CreateDynamicWindow(windowId, contentId, triggerableElement).Value));
			return result;
		}

		public IPromise<IDynamicWindowScene> CreateDynamicWindow(ulong windowId, object content, ITriggerableElement triggerableElement)
		{
			Promise<IDynamicWindowScene> result = new Promise<IDynamicWindowScene>();
			mMetaUserInterfaceActionQueueController.QueueAutomaticAction(() =>
				result.Set(mUserInterfaceElementFactory.CreateDynamicWindow(windowId, content, triggerableElement).Value));
			return result;
		}

		public IAchievementPopupController AchievementPopupController
		{
			get { return mAchievementPopupController; }
		}

		/// <summary>
		/// Subscribes to completions and creates the popup controller. It then seeds
		/// mTutorialFinished from the current state of the tutorial-end achievement. First throws
		/// if the adapter has no achievement with that service ID.
		/// </summary>
		public void OnAchievementServiceInitialized(IAchievementServiceAdapter achievementServiceAdapter)
		{
			mAchievementServiceAdapter = achievementServiceAdapter;
			mAchievementServiceAdapter.OnAchievementCompleted += OnAchievementReceived;

			mAchievementPopupController = new AchievementPopupController(mMetaGameplayViewmodelFactory, mMetaGameplayUserInterfaceFactory, mAchievementServiceAdapter, mAPlayContainment.MetaGameplayCommunicationAdapter);
			OnAchievementReceived(mAchievementServiceAdapter.GetAllAchievements().First(a => a.ServiceId == mEndTutorialAndStartRotationAchievementServiceId));
		}

		/// <summary>
		/// Any earlier disconnect scene is disposed first, so there is at most one. The view model
		/// receives the seconds left before the connection counts as lost.
		/// </summary>
		public void OnSoftDisconnected(float timeLeft)
		{
			DisposeDisconnectScene();

			Logger.Warning("MetaUserinterfaceController.OnSoftDisconnected(): timeLeft={0}s", timeLeft);
			mDisconnectScene = mUserInterfaceElementFactory.CreatePlayerDisconnectScene();
			mDisconnectScene.SetData(new PlayerDisconnectViewModel(mUpdateDispatcher, timeLeft, LocalizationManager.Instance.TranslateText("MetaUserInterface_PlayerDisconnectedTitle"), LocalizationManager.Instance.TranslateText("MetaUserInterface_PlayerDisconnectedMessage")));
			mDisconnectScene.Show();
		}

		private void DisposeDisconnectScene()
		{
			if (mDisconnectScene != null)
			{
				mDisconnectScene.Dispose();
				mDisconnectScene = null;
			}
		}

		/// <summary>
		/// Both reconnect and hard disconnect only remove the soft-disconnect scene. The null check
		/// in DisposeDisconnectScene makes repeated calls harmless.
		/// </summary>
		public void OnReconnected(float newTime)
		{
			Logger.Info("MetaUserinterfaceController.OnReconnected(): ");
			DisposeDisconnectScene();
		}

		public void OnHardDisconnected()
		{
			Logger.Info("MetaUserinterfaceController.OnHardDisconnected(): ");
			DisposeDisconnectScene();
		}

		private void OnAchievementReceived(IAchievement achievement)
		{
			HandleTutorialEndAchievement(achievement);
		}

		/// <summary>
		/// Only the tutorial-end achievement counts, and only while the flag is still false. For
		/// example, an update for that achievement that is complete but not claimed leaves the flag
		/// false, and a later update that is complete and claimed sets it true for good.
		/// </summary>
		private void HandleTutorialEndAchievement(IAchievement achievement)
		{
			if (mTutorialFinished.Value)
				return;

			if (achievement.ServiceId != mEndTutorialAndStartRotationAchievementServiceId)
				return;

			var tutorialFinished = achievement.IsComplete && achievement.IsClaimed;
			mTutorialFinished.Value = tutorialFinished;
		}

		public void ShowMainMenuFull()
		{
			ShowMainMenu();
			mPlayerBarScene.Show();
		}

		/// <summary>
		/// The three actions are combined into one multicast delegate. Accepting the dialog opens
		/// the platform rating dialogue and marks the game as rated locally and on the server, in
		/// that order.
		/// </summary>
		public void ShowRateGameDialogue(Action onFinishedCallback)
		{
			var rateTheGameScene = mMetaGameplayUserInterfaceFactory.CreateRateTheGameScene();
			rateTheGameScene.SetData(mUpdateDispatcher, onFinishedCallback, new Action(mRuntimePlatform.OpenRateTheGameDialogue) + mMetaGameplayInstance.AccountMetaDataController.MarkAsAlreadyRatedTheGame + mAPlayContainment.MetaGameplayCommunicationAdapter.MarkAsAlreadyRatedTheGame);
			rateTheGameScene.Show();

			// Marking the triggering achievements as seen happens after the dialog is shown. An
			// exception here is logged as a warning and does not undo the dialog.
			try
			{
				mMetaGameplayInstance.AccountMetaDataController.MarkTriggeredRateDialogueAchievementsAsSeen();
				mAPlayContainment.MetaGameplayCommunicationAdapter.MarkTriggeredRateDialogueAchievementsAsSeen();
			}
			catch (Exception e)
			{
				Logger.Warning("MetaUserinterfaceController.CheckAndShowRateGameDialogue(): An exception occured: {0}:\n{1}\n----------- StackTrace -----------\n{2}", e.GetType(),
					e.Message, e.StackTrace);
			}
		}

		private void ShowMainMenu()
		{
			mMainMenu.Show();
		}

		/// <summary>
		/// The rate-game trigger is checked for every completed achievement. The popup appears only
		/// for achievements not yet marked seen.
		/// </summary>
		public void OnAchievementCompleted(IAchievement achievement)
		{
			CheckRateTheGameDialogue(achievement);
			if (!achievement.IsSeen)
				mAchievementPopupController.Show(achievement);
		}

		public void OnMetaGameplayInitialized(IMetaGameplayInstance metaGameplayInstance)
		{
			mMetaGameplayInstance = metaGameplayInstance;
		}

		/// <summary>
		/// Maps the completed achievement to its static data by service ID. If it is one of the
		/// rate-dialogue trigger achievements, it is marked as triggered locally and on the server.
		/// Achievements without static data, or not in the trigger list, are ignored.
		/// </summary>
		private void CheckRateTheGameDialogue(IAchievement achievement)
		{
			AchievementData triggerableAchievement = mStaticData.StaticMetagameplayData.Achievements.FirstOrDefaultAotCompatible(a => a.ServiceId == achievement.ServiceId);
			if (triggerableAchievement == null)
				return;

			var achievementId = triggerableAchievement.Id;
			if (mStaticData.StaticMetagameplayData.RateDialogueTriggerAchievements.All(a => !(a.Id == achievementId)))
				return;

			// The static ID is cast to int for both the local and the server marking.
			mMetaGameplayInstance.AccountMetaDataController.MarkRateDialogueAchievementAsTriggered((int)achievementId);
			mAPlayContainment.MetaGameplayCommunicationAdapter.MarkRateDialogueAchievementAsTriggered((int)achievementId);
		}

		/// <summary>
		/// Asks the item shop controller for the "ChampionsRotation" of the configured catalogue
		/// game for this account. The owned champions are passed along, so the result can reflect
		/// what the player already has.
		/// </summary>
		public IPromise<RotationInformationDto> LookupChampionRotation()
		{
			string gameName = mBaseConfiguration.CatalogueGameName;
			string userId = mAPlayContainment.MetaGameplayCommunicationAdapter.AccountHash;

			// Owned champions are the inventory items that are also character agent template IDs,
			// sent as invariant-culture strings. For example, inventory {5, 12, 40} and templates
			// {12, 40, 99} give "12" and "40". Intersect also drops duplicates.
			var championIds = mMetaGameplayInstance.InventoryController.Items.Intersect(mStaticData.AgentData.CharacterAgentTemplates.Select(a => a.Id), new AotCompatibleComparer<ulong>()).Select(i => i.ToString(CultureInfo.InvariantCulture));

			var rotationPromise = mMetaGameplayInstance.ItemShopController.GetRotationFor(gameName, "ChampionsRotation", userId, championIds);
			return rotationPromise;
		}

		/// <summary>
		/// A rotation lookup runs on every call, but a profile is created only when none is open,
		/// so repeated clicks do not stack scenes. A failed lookup shows the catalogue error and
		/// closes the application.
		/// </summary>
		private void OpenPlayerProfile()
		{
			LookupChampionRotation().Then
				(promise =>
					{
						if (mPlayerProfileScene == null)
						{
							mPlayerProfileScene = mMetaGameplayUserInterfaceFactory.CreatePlayerProfileScene();
							mPlayerProfileScene.SetData(
								mMetaGameplayViewmodelFactory.CreatePlayerProfileViewModel(promise.Value, mTutorialFinished),
								ClosePlayerProfile,
								mMetaGameplayViewmodelFactory.GetPlayerViewModel(),
								mMetaGameplayInstance.AccountMetaDataViewModel,
								mMetaGameplayViewmodelFactory.CreateClientMasterImageViewModel()
							);
							mPlayerProfileScene.Show();
						}
					}).OnError(promise => ShowRotationCatalogueLookupErrorView(promise.Error.Message));
		}

		private void ShowRotationCatalogueLookupErrorView(string errorMsg)
		{
			mErrorView.ShowErrorMessageAndCloseApplication(LocalizationManager.Instance.TranslateText("OkDialogue_CatalogueNotAvailableMessage"), LocalizationManager.Instance.TranslateText("OkDialogue_CatalogueNotAvailableTitle"));
			Logger.Error(errorMsg);
		}

		/// <summary>
		/// The scene is disposed and the field cleared only after the hide finishes. Unused memory
		/// is then released, and a later OpenPlayerProfile creates a fresh scene.
		/// </summary>
		private void ClosePlayerProfile()
		{
			if (mPlayerProfileScene != null)
			{
				mPlayerProfileScene.HideAndExecute(
					() =>
					{
						mPlayerProfileScene.Dispose();
						mPlayerProfileScene = null;
						Memory.ReleaseUnusedAndGc();
					}
				);
			}
		} 

		public void ShowErrorAndCloseApplication(string message)
		{
			mErrorView.ShowErrorMessageAndCloseApplication(message);
		}

		/// <summary>
		/// A closeTrigger above zero makes closing the dialog fire that tutorial trigger. Zero
		/// makes closing do nothing extra.
		/// </summary>
		public void ShowNameChangeDialog(Action<string> changeNameCallback, string suggestedName, ulong closeTrigger)
		{
			IDisplayNameChangeViewModel viewModel = mMetaGameplayViewmodelFactory.GetDisplayNameChange();
			viewModel.SetSuggestedName(suggestedName);
			viewModel.SetDisplayNameSavedHandler(changeNameCallback);

			Action closedCallback = () => TutorialSystem.Fire(closeTrigger);
			Action nothing = () => { };

			mNameChangeScene = mMetaGameplayUserInterfaceFactory.CreateAccountNameScene(viewModel, closeTrigger > 0 ? closedCallback : nothing);
			mNameChangeScene.Show();
		}

		public void ShowNewsWindow(INewsWindowViewModel viewModel, Action onFinishedCallback)
		{
			INewsWindowScene newsWindowScene = mMetaGameplayUserInterfaceFactory.CreateNewsWindowScene();
			newsWindowScene.SetData(viewModel, onFinishedCallback, mUIContext);
			newsWindowScene.Show();
		}

		public void SetEntityId(string entityId)
		{
			mEntityId = entityId;
		}

		/// <summary>
		/// Must run before CreateMainMenu, which uses the chat session, friends list, player
		/// factory and observer stored here. It also starts listening for left channels.
		/// </summary>
		public void InitializeServices(IChatViewModel chat, IFriendsListController friendsList, IOtherPlayerViewModelFactory otherPlayerViewModelFactory, IChallengeRequestObserver challengeStatisticsObserver)
		{
			mChallengeStatisticsObserver = challengeStatisticsObserver;
			mFriendsList = friendsList;
			mChatViewModel = chat;
			mChatViewModel.ChannelLeft += OnChannelLeft;
			mOtherPlayerViewModelFactory = otherPlayerViewModelFactory;
		}

		/// <summary>
		/// Only leaving the metagame channel matters here. It clears the channel and disposes and
		/// clears the friends list, so bound UI drops both. Leaving the default channel is ignored.
		/// </summary>
		private void OnChannelLeft(string channelName)
		{
			if (channelName == METAGAMEPLAY_CHANNEL_NAME)
			{
				mMetaGameplayChatChannelViewModel.Value = null;
				mFriendsListViewModel.Dispose();
				mFriendsListViewModel.Value = null;
			}
		}

		/// <summary>
		/// Releases the view models and controllers this class created, stops presenting tutorials,
		/// and disposes the UI factory along with the scenes registered with it. Fields are nulled
		/// after disposal, so a second call skips them.
		/// </summary>
		public void Dispose()
		{
			if (mInventoryNotification != null)
			{
				mInventoryNotification.Dispose();
				mInventoryNotification = null;
			}
			mTutorialSystem.PresentTutorial -= OnPresentTutorial;
			mMetaGameplayUserInterfaceFactory.Dispose();
			if (mChallengeController != null)
			{
				mChallengeController.Dispose();
				mChallengeController = null;
			}
			if (mInventoryNotification != null)
			{
				mInventoryNotification.Dispose();
				mInventoryNotification = null;
			}
			if (mMainGoalDisplayViewModel != null)
			{
				mMainGoalDisplayViewModel.Dispose();
				mMainGoalDisplayViewModel = null;
			}
		}

		private void OnCloseShop()
		{
			mMetaGameplayUserInterfaceFactory.Destroy<InfoSceneLogic>();
		}

		public IObservableValue<IChatChannelViewModel> MetaGameplayChatChannelViewModel
		{
			get { return mMetaGameplayChatChannelViewModel; }
		}

		/// <summary>
		/// The caller's close callback is extended to destroy the tutorial scene, so every tutorial
		/// close also removes its UI.
		/// </summary>
		private void OnPresentTutorial(TutorialPresentationData tutorial, Action closeCallback)
		{
			var model = mMetaGameplayViewmodelFactory.CreateTutorial(tutorial, closeCallback + mMetaGameplayUserInterfaceFactory.Destroy<TutorialSceneLogic>);
			mMetaGameplayUserInterfaceFactory.GetTutorialScene(model).Show();
		}

		/// <summary>
		/// The returned promise is set as soon as the rotation lookup succeeds, before the shop
		/// opens, or with the error if the lookup fails. Unlike the loadout and profile paths, a
		/// failed lookup here does not close the application.
		/// </summary>
		private IPromise<Nothing> CreateItemShopUi()
		{
			var finishPromise = new Promise<Nothing>();

			// The rotation viewer runs after the shop window is requested, and only when the
			// payment model shows champion rotation.
			LookupChampionRotation().Then(p => finishPromise.Set(new Nothing()))
				.Then(OpenCatalogueNewsWindow)
				.Then((promise) =>
					{
						if (mUIContext.PaymentModelConfig.ShowChampionRotation)
							CheckAndShowRotationScenes(promise, () => { });
					})
				.OnError(promise =>
					{
						finishPromise.Set(promise.Error);
					});

			return finishPromise;
		}

		/// <summary>
		/// Only one shop may exist. If a ShopSceneLogic is still active, the request is only
		/// logged. Otherwise the menu is hidden, and the shop's close action destroys the info
		/// scene and restores the full main menu.
		/// </summary>
		private void OpenCatalogueNewsWindow(IPromise<RotationInformationDto> promise)
		{
			List<IUserInterfaceScene> shopSceneList = mMetaGameplayUserInterfaceFactory.ActiveElements.Where(ui => ui is ShopSceneLogic).ToList();
			if (shopSceneList.Count > 0)
			{
				Logger.Warning("MetaUserinterfaceController.CreateItemShopUi(): Tried to open new ShopUI before the old one was destroyed.");
			}
			else
			{
				OnShowFullscreenWindow();
				mMetaGameplayUserInterfaceFactory.CreateItemShop(
					tmp =>
						{
							OnCloseShop();
							OnCloseFullscreenWindow();
						},
					mBuyFlowController.OpenHardCurrencyShop,
					mMetaGameplayInstance.CharacterLoadoutManagmentService,
					mMetaGameplayInstance.ShipLoadoutManagmentService,
					mMetaGameplayInstance.ShellLoadoutManagmentService,
					mMetaGameplayViewmodelFactory.CreateContentViewModelPool(promise.Value, mTutorialFinished),
					mMetaGameplayViewmodelFactory.CreateBalanceViewModels());
			}
		}

		private void HideMainMenu()
		{
			mMainMenu.Hide();
		}

		/// <summary>
		/// Decides whether to show the rotation viewer. When rotation display is off, it returns
		/// without calling onClosed. In every other early exit, onClosed is called right away.
		/// Otherwise the viewer calls it through ShowNext.
		/// </summary>
		public void CheckAndShowRotationScenes(IPromise<RotationInformationDto> promise, Action onClosed)
		{
			if (!mUIContext.PaymentModelConfig.ShowChampionRotation)
				return;
			// A viewer is already open, so no second one is made.
			if (mRotationViewer != null)
			{
				onClosed();
				return;
			}
			// Before the tutorial is finished, the stored switch time is reset to 0 locally and on
			// the server. The first rotation after the tutorial then counts as first-time viewing.
			if (!mTutorialFinished.Value)
			{
				mMetaGameplayInstance.AccountMetaDataController.UpdateLastRotationSwitch(0);
				mAPlayContainment.MetaGameplayCommunicationAdapter.UpdateLastRotationTicks(0);
				onClosed();
				return;
			}

			RotationInformationDto rotation = promise.Value;
			long rotationTicks = rotation.TimeStampOfLastSwitch.Ticks;
			long lastRotationUpon = mMetaGameplayInstance.AccountMetaDataController.LastRotationSwitch;

			bool firstTimeViewingRotation = lastRotationUpon == 0;

			// The viewer is shown only for a rotation switch newer than the last one the player
			// saw. For example, stored 500 and rotation 500 skips it. Stored 0 and rotation 500
			// shows it, with firstTimeViewingRotation true.
			if (rotationTicks <= lastRotationUpon)
			{
				onClosed();
				return;
			}

			var rotationViewModel = mMetaGameplayViewmodelFactory.CreateRotationViewerViewModel(rotation, mTutorialFinished, firstTimeViewingRotation);

			// When the viewer finishes, the switch time is saved locally and on the server, so the
			// same rotation is not shown again. The viewer is then disposed, which also clears the
			// gate field.
			Action<IRotationViewer> callback = rw =>
			{
				mMetaGameplayInstance.AccountMetaDataController.UpdateLastRotationSwitch(rotationTicks);
				mAPlayContainment.MetaGameplayCommunicationAdapter.UpdateLastRotationTicks(rotationTicks);
				DisposeRotationScene();
			};
			mRotationViewer = mMetaGameplayUserInterfaceFactory.CreateRotationViewer(rotationViewModel, callback, mMetaGameplayViewmodelFactory.CreateBalanceViewModels());
			mRotationViewer.ShowNext(onClosed);
		}

		/// <summary>
		/// Entering the main menu runs as ordered steps. The menu is created and shown, the loading
		/// screen closes, and news, level-up, daily quests, the optional rotation step, the rate
		/// dialog, the login commentator and the tutorial triggers follow in that order.
		/// </summary>
		public void StartMainMenuEntering(bool afterLogin)
		{
			PrepareMainMenu();
			var context = new EnterMainMenuTransitionContext(
				mStaticData,
				mMetaGameplayInstance,
				mMetaGameplayViewmodelFactory,
				mMetaGameplayUserInterfaceFactory,
				mUpdateDispatcher,
				mMetaGameplayCommunicationAdapter,
				mMasterImageViewModel,
				this,
				mMainMenuViewModel.DailyQuestOverviewViewModel,
				afterLogin,
				mBuyFlowController,
				mBaseConfiguration, mRuntimePlatform,
				TutorialSystem,
				mLoadingScreenManager);

			var queue = new TransitionStepQueue<EnterMainMenuTransitionContext>(mInstrumentation);
			queue.Add(new CreateMainMenuStep());
			queue.Add(new ShowMainMenuStep());
			queue.Add(new CloseLoadingScreenStep());
			queue.Add(new NewsWindowStep(mInstrumentation));

			queue.Add(new HandleLevelUpStep());
			queue.Add(new HandleDailyQuestsStep(mInstrumentation));
			// The rotation step is added only when the payment model shows champion rotation,
			// matching the check inside CheckAndShowRotationScenes.
			if (mUIContext.PaymentModelConfig.ShowChampionRotation)
				queue.Add(new ChampionRotationChangeStep(mInstrumentation));

			queue.Add(new CheckAndShowRateGameDialogStep());
			queue.Add(new LoginCommentatorStep());
			queue.Add(new EnterMainMenuTutorialTriggersStep());
			var preloadTimeWatcher = mInstrumentation.StartTimeScope("MainMenu.Preload");
			// A failed preload still starts the queue, so the menu is entered either way. The
			// preload timing scope is closed on both paths.
			queue.Preload(context).Then(p =>
			{
				preloadTimeWatcher.Dispose();
				queue.Start(context);
			})
			.OnError(p =>
			{
				preloadTimeWatcher.Dispose();
				queue.Start(context);
			});

		}



		private void DisposeRotationScene()
		{
			if (mRotationViewer != null)
			{
				mRotationViewer.Dispose();
				mRotationViewer = null;
			}
		}

		/// <summary>
		/// Builds the loadout and matchmaking screen once the rotation lookup succeeds. The
		/// returned promise is set at that point, or with the error on failure, in which case the
		/// catalogue error closes the application. Any earlier matchmaking view model is disposed
		/// first, because the field holds only the current one.
		/// </summary>
		private IPromise<Nothing> CreateLoadoutUi(
			MatchType matchType,
			string backButtonText,
			Action backButtonAction,
			IMatchmakingSearchViewModelFactory matchmakingFactory,
			Action onCancelMatch,
			bool shouldRetryMatchMaking)
		{
			var finishPromise = new Promise<Nothing>();

			LookupChampionRotation().Then(p => finishPromise.Set(new Nothing())).Then(promise =>
				{
					if (mMatchMakingViewModel != null)
						mMatchMakingViewModel.Dispose();
					OnShowFullscreenWindow();
					Action onMatchMakingServerDisconnect = () => mMetaGameplayUserInterfaceFactory.CreateNotification(mMetaGameplayViewmodelFactory.CreateServerDisconnectError(() => { }));
					// Compares against the same save point that
					// ShowNameChangeDialogAndSkipTutorial writes, so skipping the tutorial turns
					// this on.
					bool showLastTutorialPart = mMetaGameplayInstance.AccountMetaDataController.LastTutorialSavePoint >= 1640300;
					ILoadoutScene loadout = null;
					// The lambda captures loadout while it is still null. It is assigned a few
					// lines below, before the scene is shown, so the lambda can run only after
					// that. Starting a search hides the loadout, then destroys it and runs the
					// back action.
					Action searchMatch = () => loadout.HideAndExecute(new Action(mMetaGameplayUserInterfaceFactory.Destroy<LoadoutSceneLogic>) + backButtonAction);
					mMatchMakingViewModel = mMetaGameplayViewmodelFactory.CreateMatchmakingViewModel(
						mMetaGameplayInstance.MetaGameplayController,
						matchmakingFactory,
						searchMatch,
						shouldRetryMatchMaking,
						onCancelMatch);
					LoadoutFiller loadoutFiller = new LoadoutFiller(mMetaGameplayInstance.LoadoutViewModel);
					var loadoutScreenViewModel = mMetaGameplayViewmodelFactory.CreateLoadoutScreenViewModel(searchMatch, mMatchMakingViewModel, matchType, backButtonText, onMatchMakingServerDisconnect, promise.Value, mTutorialFinished, showLastTutorialPart, mMetaGameplayInstance.LoadoutFillService, loadoutFiller);
					loadout = mMetaGameplayUserInterfaceFactory.CreateLoadout(
						mMatchMakingViewModel,
						loadoutScreenViewModel,
						mMetaGameplayInstance.CharacterLoadoutManagmentService,
						mMetaGameplayInstance.ShipLoadoutManagmentService,
						mMetaGameplayInstance.ShellLoadoutManagmentService,
						mInventoryNotification);

					PagingViewModel<IContentViewModel> loadoutContentViewModel = new PagingViewModel<IContentViewModel>(6);
					IBalanceViewModels balanceViewModels = mMetaGameplayViewmodelFactory.CreateBalanceViewModels();

					// MatchType.Invalid uses the overload that also receives the loadout's own
					// OnClosed handler. Every other match type uses the overload without it.
					if (matchType == MatchType.Invalid)
					{
						loadout.SetData(mMetaGameplayUserInterfaceFactory, loadoutContentViewModel, loadout.OnClosed, matchType, balanceViewModels);
					}
					else
					{
						loadout.SetData(mMetaGameplayUserInterfaceFactory, loadoutContentViewModel, matchType, balanceViewModels);
					}

					loadout.Show();
					// LateSetData runs after Show and fills the paging model with the player's
					// current loadout.
					loadout.LateSetData(loadoutContentViewModel, mMetaGameplayInstance.LoadoutViewModel);
				}).OnError(promise =>
					{
						ShowRotationCatalogueLookupErrorView(promise.Error.Message);
						finishPromise.Set(promise.Error);
					});

			return finishPromise;
		}

		/// <summary>
		/// The board's close action hides the board, disposes it when the hide finishes, and then
		/// runs the caller's callback.
		/// </summary>
		private void CreateLeagueBoardUi(ILeagueBoardViewModel board, IPlayerViewModel player, Action closeCallback)
		{
			ILeaderboardScene leaderboard = mMetaGameplayUserInterfaceFactory.CreateLeagueBoard(board, player, mEntityId, l =>
						{
							l.HideAndExecute(l.Dispose);
							closeCallback();
						});
			leaderboard.Show();
		}

		/// <summary>
		/// Opened as a fullscreen window. Closing the league scene hides and disposes it and
		/// restores the full main menu.
		/// </summary>
		private void CreateLeadedboardUi()
		{
			OnShowFullscreenWindow();
			ILeagueScene ui = mMetaGameplayUserInterfaceFactory.CreateLeagueScene(
				mMetaGameplayViewmodelFactory.CreateLeagueViewModel(),
				mMetaGameplayViewmodelFactory.GetPlayerViewModel(),
				CreateLeagueBoardUi,
				l => { l.HideAndExecute(l.Dispose); OnCloseFullscreenWindow(); },
				mMetaGameplayViewmodelFactory.CreateClientMasterImageViewModel());
			ui.Show();
		}

		/// <summary>
		/// The back button re-creates this launcher and then restores the main menu. Matchmaking
		/// retries and cancelling does nothing extra. CreateLeagueLauncher follows the same
		/// pattern.
		/// </summary>
		private void CreateCasualLauncher()
		{
			ICasualLauncherScene ui = mMetaGameplayUserInterfaceFactory.CreateCasualLauncher(matchType => CreateLoadoutUi(matchType, LocalizationManager.Instance.TranslateText("LeagueLauncher_BackButton"), () =>
				{
					CreateCasualLauncher();
					OnCloseFullscreenWindow();
				}, mServiceMatchmakingFactory, () => { }, true), mErrorView, mMetaGameplayViewmodelFactory.CreateLeaguePlayerSearchViewModel(mOtherPlayerViewModelFactory, mFriendsList), mChallengeController);
			ui.Show();
		}

		private void CreateLeagueLauncher()
		{
			ILeagueLauncherScene ui = mMetaGameplayUserInterfaceFactory.CreateLeagueLauncher(mMetaGameplayViewmodelFactory.CreateLeagueViewModel(), matchType => CreateLoadoutUi(matchType, LocalizationManager.Instance.TranslateText("LeagueLauncher_BackButton"), () =>
				{
					CreateLeagueLauncher();
					OnCloseFullscreenWindow();
				}, mServiceMatchmakingFactory, () => { }, true), mErrorView, mChallengeController, mEntityId, mMetaGameplayViewmodelFactory.GetPlayerViewModel());
			ui.Show();
		}

		private void CreateSurvivalModeLauncher()
		{
			// The match type passed by the launcher is ignored. Survival loadouts always use
			// MatchType.VsArtificialIntelligence.
			ISurvivalModeLauncherScene ui = mMetaGameplayUserInterfaceFactory.CreateSurvivalModeLauncher(mMetaGameplayViewmodelFactory.CreateSurvivalModeLeaderBoardViewModel(), mMetaGameplayViewmodelFactory.CreateLeagueViewModel(), matchType => CreateLoadoutUi(MatchType.VsArtificialIntelligence, LocalizationManager.Instance.TranslateText("Loadout_ShipSelection_BackButton"), () =>
				{
					CreateSurvivalModeLauncher();
					OnCloseFullscreenWindow();
				}, mServiceMatchmakingFactory, () => { }, true), mErrorView, mChallengeController, mEntityId, mMetaGameplayViewmodelFactory.GetPlayerViewModel());
			ui.Show();
		}

		/// <summary>
		/// Friendly challenge loadouts do not retry matchmaking, use the handler's matchmaking
		/// factory, and treat cancelling as a decline. The back button returns to the league
		/// launcher.
		/// </summary>
		private void CreateFriendlyChallengeLoadoutUi(IMatchmakingSearchViewModelFactory matchmakingFactory, IChallengeRequest request)
		{
			Action backButtonAction = () =>
				{
					OnCloseFullscreenWindow();
					CreateLeagueLauncher();
				};
			CreateLoadoutUi(MatchType.FriendlyChallenge, LocalizationManager.Instance.TranslateText("FriendlyChallenge_Loadout_Backbutton"), backButtonAction, matchmakingFactory, OnFriendlyMatchDeclined, false);
		}

		/// <summary>
		/// Does nothing unless a loadout scene is active. Otherwise it aborts matchmaking, destroys
		/// the loadout, returns to the league launcher and tells the player the challenge was
		/// declined.
		/// </summary>
		private void OnFriendlyMatchDeclined()
		{
			if (!mMetaGameplayUserInterfaceFactory.ActiveElements.Any(e => e is ILoadoutScene))
				return;

			mMatchMakingViewModel.AbortMatchmaking();
			mMetaGameplayUserInterfaceFactory.Destroy<ILoadoutScene>();
			OnCloseFullscreenWindow();
			CreateLeagueLauncher();
			mErrorView.ShowErrorMessage(LocalizationManager.Instance.TranslateText("FriendlyChallenge_Loadout_ChallengeDeclinedMessage"), () => { }, LocalizationManager.Instance.TranslateText("FriendlyChallenge_Loadout_ChallengeDeclinedTitle"));
		}

		private IPromise<Nothing> CreateLoadoutUi(MatchType matchType)
		{
			return CreateLoadoutUi(matchType, LocalizationManager.Instance.TranslateText("Loadout_ShipSelection_BackButton"), OnCloseFullscreenWindow, mServiceMatchmakingFactory, () => { }, true);
		}

		private void OnOpenCasualWindow()
		{
			CreateCasualLauncher();
		}

		/// <summary>
		/// The league launcher opens only when there is no current season, or when the current
		/// season matches the metagame controller's season ID. In any other case nothing opens.
		/// </summary>
		private void OnOpenLeagueWindow()
		{
			LeagueSeason league = mLeagueSeasonCalculator.CurrentSeason(mCurrentLeague, ATimeProvider.Current);

			bool isSeasonLeagueSame = league != null && league.Id == mMetaGameplayInstance.MetaGameplayController.SeasonId;
			if (isSeasonLeagueSame || league == null)
			{
				CreateLeagueLauncher();
			}
		}

		private void OnOpenSurvivalModeWindow()
		{
			CreateSurvivalModeLauncher();
		}

		private void DisplaySendError()
		{
			mMetaGameplayUserInterfaceFactory.CreateNotification(mSendErrorViewModel);
		}

		/// <summary>
		/// Every fullscreen window returns here, showing both the main menu and the player bar
		/// again.
		/// </summary>
		private void OnCloseFullscreenWindow()
		{
			ShowMainMenuFull();
		}

		/// <summary>
		/// Called before each fullscreen window. It closes background elements and hides the
		/// settings, chat, challenge scenes and the menu. These scenes must already exist
		/// (CreateMainMenu), except the outgoing challenge dialog, which exists only after the
		/// metagame channel is joined.
		/// </summary>
		private void OnShowFullscreenWindow()
		{
			mMetaGameplayUserInterfaceFactory.CloseBackgroundElements();
			mSettingsScene.Hide();
			mChat.Hide();
			mReceivedChallengesDialogScene.Hide();
			if (mChallengeDialogScene != null) mChallengeDialogScene.Hide();
			HideMainMenu();
		}
	}
}
