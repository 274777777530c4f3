/*
 * Builds and tracks the metagame's menu and dialog scenes. Most factory methods construct a scene
 * logic object, pass it the shared logic root and UI context, set its data, and add it to a
 * registry list through RegisterUi. Scenes leave that registry in three ways: Destroy<T> disposes
 * every registered scene of one type, OnDisposed and UnregisterUi remove a scene whose closing
 * callback reports it, and Dispose tears down everything. Several scenes get OnDisposed or the
 * launcher and shop cleanup methods as callbacks, so their own close path keeps the registry in
 * step.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.Matchmaking.Client.DataTransferObjects;
using Dalvevio.Shop.Shared.DataTransferObjects;
using Dalvevio.Unity;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.LocalizationManagment;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.Metagameplay;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.UserInterface.AccountNameScene;
using RENSAREN.Client.Interfaces.UserInterface.AchievementMissingDialogScene;
using RENSAREN.Client.Interfaces.UserInterface.AchievementScene;
using RENSAREN.Client.Interfaces.UserInterface.CasualLauncherScene;
using RENSAREN.Client.Interfaces.UserInterface.ChallengeDialogScene;
using RENSAREN.Client.Interfaces.UserInterface.ChatScene;
using RENSAREN.Client.Interfaces.UserInterface.CouponClaimScene;
using RENSAREN.Client.Interfaces.UserInterface.CouponScene;
using RENSAREN.Client.Interfaces.UserInterface.DailyQuestDialogScene;
using RENSAREN.Client.Interfaces.UserInterface.FactionTrophiesClaimScene;
using RENSAREN.Client.Interfaces.UserInterface.FactionTrophiesScene;
using RENSAREN.Client.Interfaces.UserInterface.GeneralBackgroundScene;
using RENSAREN.Client.Interfaces.UserInterface.HardCurrencyScene;
using RENSAREN.Client.Interfaces.UserInterface.InfoScene;
using RENSAREN.Client.Interfaces.UserInterface.LeaderboardButtonScene;
using RENSAREN.Client.Interfaces.UserInterface.LeaderboardScene;
using RENSAREN.Client.Interfaces.UserInterface.LeagueLauncherScene;
using RENSAREN.Client.Interfaces.UserInterface.LeagueScene;
using RENSAREN.Client.Interfaces.UserInterface.LeagueTierEndScene;
using RENSAREN.Client.Interfaces.UserInterface.LeagueTierScene;
using RENSAREN.Client.Interfaces.UserInterface.LeagueTierStartScene;
using RENSAREN.Client.Interfaces.UserInterface.LevelUpScene;
using RENSAREN.Client.Interfaces.UserInterface.LoadoutScene;
using RENSAREN.Client.Interfaces.UserInterface.MainGoalDisplayScene;
using RENSAREN.Client.Interfaces.UserInterface.MainMenuScene;
using RENSAREN.Client.Interfaces.UserInterface.MetaUiBorderScene;
using RENSAREN.Client.Interfaces.UserInterface.NewsWindowScene;
using RENSAREN.Client.Interfaces.UserInterface.OkDialogScene;
using RENSAREN.Client.Interfaces.UserInterface.PlayerBarScene;
using RENSAREN.Client.Interfaces.UserInterface.PlayerProfileScene;
using RENSAREN.Client.Interfaces.UserInterface.RateTheGameScene;
using RENSAREN.Client.Interfaces.UserInterface.ReceivedChallengesDialogScene;
using RENSAREN.Client.Interfaces.UserInterface.SettingsScene;
using RENSAREN.Client.Interfaces.UserInterface.ShopScene;
using RENSAREN.Client.Interfaces.UserInterface.StatusScene;
using RENSAREN.Client.Interfaces.UserInterface.SurvivalModeLauncherScene;
using RENSAREN.Client.Interfaces.UserInterface.ThankYouDialogScene;
using RENSAREN.Client.Interfaces.UserInterface.TutorialScene;
using RENSAREN.Client.Interfaces.UserInterface.UpcomingDisplayScene;
using RENSAREN.Client.Interfaces.UserInterface.ViewModels.MetaUI.Content;
using RENSAREN.Client.Interfaces.UserInterface.ViewModels.MetaUI.Leagues;
using RENSAREN.Client.Interfaces.ViewModels;
using RENSAREN.Client.Interfaces.ViewModels.Common;
using RENSAREN.Client.Interfaces.ViewModels.Leagues;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Leagues;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Loadout;
using RENSAREN.Client.UserInterface.AccountNameScene;
using RENSAREN.Client.UserInterface.AchievementMissingDialogScene;
using RENSAREN.Client.UserInterface.AchievementScene;
using RENSAREN.Client.UserInterface.CasualLauncherScene;
using RENSAREN.Client.UserInterface.ChallengeDialogScene;
using RENSAREN.Client.UserInterface.ChatScene;
using RENSAREN.Client.UserInterface.CouponClaimScene;
using RENSAREN.Client.UserInterface.CouponScene;
using RENSAREN.Client.UserInterface.DailyQuestDialogScene;
using RENSAREN.Client.UserInterface.FactionTrophiesClaimScene;
using RENSAREN.Client.UserInterface.FactionTrophiesScene;
using RENSAREN.Client.UserInterface.GeneralBackgroundScene;
using RENSAREN.Client.UserInterface.HardCurrencyScene;
using RENSAREN.Client.UserInterface.LeaderboardButtonScene;
using RENSAREN.Client.UserInterface.LeaderboardScene;
using RENSAREN.Client.UserInterface.InfoScene;
using RENSAREN.Client.UserInterface.LeagueLauncherScene;
using RENSAREN.Client.UserInterface.LeagueScene;
using RENSAREN.Client.UserInterface.LeagueTierEndScene;
using RENSAREN.Client.UserInterface.LeagueTierScene;
using RENSAREN.Client.UserInterface.LeagueTierStartScene;
using RENSAREN.Client.UserInterface.LevelUpScene;
using RENSAREN.Client.UserInterface.LoadoutScene;
using RENSAREN.Client.UserInterface.MainGoalDisplayScene;
using RENSAREN.Client.UserInterface.MainMenuScene;
using RENSAREN.Client.UserInterface.MetaUiBorderScene;
using RENSAREN.Client.UserInterface.NewsWindowScene;
using RENSAREN.Client.UserInterface.OkDialogScene;
using RENSAREN.Client.UserInterface.PlayerProfileScene;
using RENSAREN.Client.UserInterface.RateTheGameScene;
using RENSAREN.Client.UserInterface.ReceivedChallengesDialogScene;
using RENSAREN.Client.UserInterface.SettingsScene;
using RENSAREN.Client.UserInterface.ShopScene;
using RENSAREN.Client.UserInterface.StatusScene;
using RENSAREN.Client.UserInterface.SurvivalModeLauncherScene;
using RENSAREN.Client.UserInterface.ThankYouDialogScene;
using RENSAREN.Client.UserInterface.TutorialScene;
using RENSAREN.Client.UserInterface.UpcomingDisplayScene;
using RENSAREN.Client.UserInterface.Utilities;
using RENSAREN.Client.UserInterface.ViewModels.Common;
using RENSAREN.Client.UserInterface.ViewModels.MetaUI.Leagues;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.StaticGameData;
using RENSAREN.ServerClientCommons.Interfaces.Matchmaking;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Progression;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;
using RENSAREN.UnityCommons.Utilities;
using UnityEngine.SceneManagement;

using Enumerable = System.Linq.Enumerable;
using Logger = RENSAREN.Core.Compability.Logging.Logger;
using ISettingsSceneViewModel = RENSAREN.Client.Interfaces.ViewModels.ISettingsSceneViewModel;
using UnityEngine;
using RENSAREN.Client.UserInterface.Paging;




namespace RENSAREN.Client.Metagameplay
{
	/// <summary>
	/// Implements three factory interfaces with one shared registry, so a scene created through any
	/// of them can be found and destroyed by type through Destroy&lt;T&gt; or
	/// CloseBackgroundElements.
	/// </summary>
	public class MetagameplayUserinterfaceFactory : IMetagameplayUserinterfaceFactory, IInfoScreenFactory, IBuyFlowUserInterfaceFactory
	{
		/// <summary>
		/// Passed into every scene logic this class constructs; the factory itself never calls into
		/// it.
		/// </summary>
		readonly ILogicRoot mLogicRoot;
		/// <summary>
		/// Used only by CreateRotationViewer, which hands it on to the RotationViewer.
		/// </summary>
		readonly IUserInterfaceElementFactory mUiFactory;
		readonly IStaticData mStaticData;
		readonly IUIContext mUiContext;

		/// <summary>
		/// Because of the Conditional attribute, calls to this method and the evaluation of their
		/// arguments are dropped unless VERBOSE is defined where the call is compiled.
		/// </summary>
		[System.Diagnostics.Conditional("VERBOSE")]
		void LogWarning(string message, params object[] parameters)
		{
			// The message gets the file name as a prefix, and the parameters are passed through to
			// Logger.Warning unchanged.
			Logger.Warning(string.Format("MetagameplayUserinterfaceFactory.cs:{0}", message), parameters);
		}

		/// <summary>
		/// Registry of live scenes in creation order. RegisterUi and RegisterForDisposal add to it;
		/// Destroy, OnDisposed, UnregisterUi and Dispose remove from it.
		/// </summary>
		readonly List<IUserInterfaceScene> mUiElements = new List<IUserInterfaceScene>();

		/// <summary>
		/// Holds the scenes that Destroy&lt;T&gt; is disposing right now. If disposing one scene
		/// leads back into Destroy (a launcher's Hidden handler calls Destroy for all launcher
		/// types), the scenes already being torn down are skipped, so none of them is disposed
		/// twice.
		/// </summary>
		readonly List<IUserInterfaceScene> mCurrentlyDestroying = new List<IUserInterfaceScene>();

		public MetagameplayUserinterfaceFactory(ILogicRoot logicRoot, IUserInterfaceElementFactory uiFactory, IStaticData staticData, IUIContext uiContext)
		{
			mStaticData = staticData;
			mLogicRoot = logicRoot;
			mUiFactory = uiFactory;
			mUiContext = uiContext;
		}

		public ISettingsScene CreateSettingsScene(ISettingsSceneViewModel settingsSceneViewModel)
		{
			return RegisterUi(new Client.UserInterface.SettingsScene.SettingsSceneLogic(mLogicRoot, settingsSceneViewModel, mUiContext));
		}

		public IRateTheGameScene CreateRateTheGameScene()
		{
			return RegisterUi(new Client.UserInterface.RateTheGameScene.RateTheGameSceneLogic(mLogicRoot));
		}

		public IPlayerBarScene CreatePlayerBarScene(IPlayerViewModel playerBarViewModel)
		{
			return RegisterUi(new Client.UserInterface.PlayerBarScene.PlayerBarSceneLogic(mLogicRoot, playerBarViewModel, mUiContext));
		}

		public IChatScene CreateChat(Action onSendError, IObservableValue<IChatChannelViewModel> chatChannelViewModel)
		{
			return RegisterUi(new ChatSceneLogic(mLogicRoot, onSendError, chatChannelViewModel, mUiContext));
		}

		public ITutorialScene GetTutorialScene(ITutorialDialogViewModel viewModel)
		{
			return RegisterUi(new TutorialSceneLogic(mLogicRoot,viewModel));
		}

		public ILoadoutScene CreateLoadout(
			IMatchMakingViewModel matchMakingViewModel,
			ILoadoutScreenViewModel loadoutViewModel,
			ILoadoutManagmentService characterLoadoutManagment,
			ILoadoutManagmentService shipLoadoutManagment,
			ILoadoutManagmentService shellLoadoutManagment,
			IInventoryNotificationViewModel inventoryNotification)
		{
			// The loadout and the status scene are created as a pair and both get OnDisposed. Only
			// the loadout is returned; the status scene can be reached afterwards only by type,
			// through Destroy<StatusSceneLogic> or CloseBackgroundElements.
			var loadoutSceneLogic = RegisterUi(
				new LoadoutSceneLogic(
					mLogicRoot,
					loadoutViewModel,
					matchMakingViewModel,
					OnDisposed,
					characterLoadoutManagment,
					shipLoadoutManagment,
					shellLoadoutManagment,
					inventoryNotification,
					mUiContext
				)
			);
									
			RegisterUi(
				new StatusSceneLogic(mLogicRoot, matchMakingViewModel, OnDisposed, mUiContext)
			);

			return loadoutSceneLogic;
		}

		public IMainMenuScene CreateMainMenu(					
			IMainMenuViewModel mainMenuViewModel, Action openPlayerProfile, 
			Action<int> startChallenge, Action<ulong> trigger, IMainGoalDisplayScene mainGoalDisplayScene,
			IInventoryNotificationViewModel inventoryNotification, Action<Action> openDailyQuestOverview, IBalanceViewModels balanceViewModels, 
			RotationInformationDto rotationInformation,
			IAchievementServiceAdapter achievementServiceAdapter)
		{
			// CreateFactionTrophiesScene and CreateFactionTrophiesClaimScene are passed as method
			// groups, so the trophy scenes the main menu opens are built here and land in the same
			// registry.
			return RegisterUi(new MainMenuSceneLogic(
					mLogicRoot,
					mainMenuViewModel,
					openPlayerProfile,
					mainGoalDisplayScene,
					openDailyQuestOverview,
					inventoryNotification,
					CreateFactionTrophiesScene,
					CreateFactionTrophiesClaimScene,
					startChallenge,
					balanceViewModels,
					rotationInformation,
					mStaticData, achievementServiceAdapter, mUiContext
				)
			);
		}


		/// <summary>
		/// The generic return keeps the concrete scene type, so callers can call SetData, Show or
		/// event members on the result without casting.
		/// </summary>
		T RegisterUi<T>(T instance) where T : IUserInterfaceScene
		{
			mUiElements.Add(instance);
			return instance;
		}

		/// <summary>
		/// The candidate list is copied with ToList before any disposal. Dispose callbacks such as
		/// OnDisposed can remove items from mUiElements, and changing a list while a query still
		/// reads it would throw.
		/// </summary>
		public void Destroy<T>(bool logWarnings = true)
		{
			var destroyingElements = mUiElements
				.Where(ui => ui is T && !mCurrentlyDestroying.Contains(ui)).ToList();

			// When nothing matches, the warning is logged only if logWarnings is set;
			// CloseBackgroundElements passes false because most of the types it names are usually
			// not open.
			if (destroyingElements.Count == 0 && logWarnings)
			{
				Logger.Warning("MetagameplayUserinterfaceFactory.Destroy<{0}>(): : Could not destroy window because it does not exist. This is not an error per se.", typeof(T).Name);
			}

			// These scenes are marked before Dispose runs, so a nested Destroy call made from
			// inside a Dispose excludes them.
			mCurrentlyDestroying.AddRange(destroyingElements);

			destroyingElements.Apply(w => w.Dispose());

			// If a scene already removed itself through OnDisposed while disposing, Remove simply
			// returns false. Either way, the scene is taken out of both lists.
			foreach (var ui in destroyingElements)
			{
				mUiElements.Remove(ui);
				mCurrentlyDestroying.Remove(ui);
			}
		}

		/// <summary>
		/// Returns the live registry, not a copy, so creating or destroying scenes while
		/// enumerating it would throw InvalidOperationException.
		/// </summary>
		public IEnumerable<IUserInterfaceScene> ActiveElements
		{
			get
			{
				return mUiElements;
			}
		}

		/// <summary>
		/// Given to scenes as their disposal or close callback. A second call for the same scene,
		/// for example after Destroy already removed it, only logs the warning.
		/// </summary>
		public void OnDisposed(IUserInterfaceScene element)
		{
			if (!mUiElements.Contains(element))
			{
				Logger.Warning("MetagameplayUserinterfaceFactory.OnDisposed(): Could not find window of type {0} because it does not exist.  This is not an error per se.", element.GetType().Name);
			}
			else
			{
				mUiElements.Remove(element);
			}
		}

		public IAccountNameScene CreateAccountNameScene(IDisplayNameChangeViewModel viewModel , Action onClose)
		{
			return RegisterUi(new AccountNameSceneLogic(mLogicRoot, viewModel,onClose, mUiContext));
		}

		/// <summary>
		/// The UI context's input history is cleared after the scenes are gone. Clear empties the
		/// registry even of scenes whose disposal did not report back through OnDisposed.
		/// </summary>
		public void Dispose()
		{
			mUiElements.DisposeChangeSafe();
			mUiElements.Clear();
			mUiContext.UserInputHistory.Clear();
		}

		/// <summary>
		/// Warnings are off for every call because any of these scenes may be closed already.
		/// Registered scenes of other types are kept, for example the main menu, player bar, chat
		/// and the meta UI border.
		/// </summary>
		public void CloseBackgroundElements()
		{
			Destroy<Client.UserInterface.RateTheGameScene.RateTheGameSceneLogic>(false);
			Destroy<Client.UserInterface.LoadoutScene.LoadoutSceneLogic>(false);
			Destroy<StatusSceneLogic>(false);
			Destroy<LeaderboardSceneLogic>(false);
			Destroy<LeagueLauncherSceneLogic>(false);
			Destroy<CasualLauncherSceneLogic>(false);
			Destroy<LeaderboardSceneLogic>(false);
			Destroy<LeagueSceneLogic>(false);
			Destroy<LeagueTierStartSceneLogic>(false);
			Destroy<LeagueTierEndSceneLogic>(false);
			Destroy<AchievementMissingDialogSceneLogic>(false);
			Destroy<LeagueTierSceneLogic>(false);
			Destroy<ShopSceneLogic>(false);
			Destroy<PlayerProfileSceneLogic>(false);
			Destroy<LevelUpSceneLogic>(false);
			Destroy<InfoSceneLogic>(false);
			Destroy<HardCurrencySceneLogic>(false);
			Destroy<SurvivalModeLauncherSceneLogic>(false);
        }
		/// <summary>
		/// Adds a scene built elsewhere without handing it a removal callback, so it stays
		/// registered until a Destroy of its type or the factory's Dispose.
		/// </summary>
		public void RegisterForDisposal(IUserInterfaceScene scene)
		{
			mUiElements.Add(scene);
		}

		public IGeneralBackgroundScene CreateGeneralBackground()
		{
			return RegisterUi(new GeneralBackgroundSceneLogic(mLogicRoot));
		}

		public IDailyQuestDialogScene CreateDailyQuestOverview()
		{
			// Receives UnregisterUi as its removal callback; unlike OnDisposed, that path logs
			// nothing when the scene is no longer registered.
			return RegisterUi(new DailyQuestDialogSceneLogic(mLogicRoot, UnregisterUi, mUiContext));
		}

		public IFactionTrophiesScene CreateFactionTrophiesScene()
		{
			return RegisterUi(new FactionTrophiesSceneLogic(mLogicRoot));
		}

		public ICouponScene CreateCouponScene()
		{
			return RegisterUi(new CouponSceneLogic(mLogicRoot, mUiContext));
		}

		public ICouponClaimScene CreateCouponClaimScene()
		{
			return RegisterUi(new CouponClaimSceneLogic(mLogicRoot));
		}

		public IFactionTrophiesClaimScene CreateFactionTrophiesClaimScene()
		{
			return RegisterUi(new FactionTrophiesClaimSceneLogic(mLogicRoot));
		}

		public IMetaUiBorderScene CreateMetaUiBorder()
		{
			return RegisterUi(new MetaUiBorderSceneLogic(mLogicRoot));
		}

		/// <summary>
		/// List.Remove returns false for an unknown scene, so calling this twice or for an
		/// unregistered scene has no effect.
		/// </summary>
		void UnregisterUi(IUserInterfaceScene ui)
		{
			mUiElements.Remove(ui);
		}

		public void CreateNotification(IOkDialogViewModel viewModel)
		{
			// The view model and UI context are set before Show, so the dialog appears with its
			// content; its closing behaviour comes from the view model.
			var notificationScene = RegisterUi(new OkDialogSceneLogic(mLogicRoot));
			notificationScene.SetData(viewModel, mUiContext);

			notificationScene.Show();
		}

		public IActionInProgressScene CreateActionInProgressScene(string title)
		{
			// Returned without RegisterUi, so Destroy<LeagueTierSceneLogic>,
			// CloseBackgroundElements and Dispose never reach this instance; the caller owns its
			// disposal.
			var inProgress = new LeagueTierSceneLogic(mLogicRoot);
			inProgress.SetData(title);
			return inProgress;
		}

		public ILeaderboardButtonScene CreateLeaderBoardButton(IShowHideManager createShowHideManager, IMainMenuViewModel mainMenuViewModel, IPlayerViewModel playerViewModel)
		{
			var leaderboardButtonScene = RegisterUi(new LeaderboardButtonSceneLogic(mLogicRoot, createShowHideManager));
			leaderboardButtonScene.SetData(mainMenuViewModel, playerViewModel, mUiContext);
			return leaderboardButtonScene;
		}

		public ICasualLauncherScene CreateCasualLauncher(Func<MatchType, IPromise<Nothing>> showLoadout, IErrorView errorView, ILeaguePlayerSearchViewModel leaguePlayerSearchViewModel, IChallengeController challengeController)
		{
			// Each launcher hooks Hidden to DisposeLauncherScenes, so hiding any launcher destroys
			// all registered casual, league and survival launchers, not only itself.
			var casualLauncherLogic = RegisterUi(new CasualLauncherSceneLogic(mLogicRoot));
			casualLauncherLogic.SetData(showLoadout, errorView, leaguePlayerSearchViewModel, challengeController, mUiContext);
			// The handler is attached before DisposeOnHide is called on the scene.
			casualLauncherLogic.Hidden += DisposeLauncherScenes;

			casualLauncherLogic.DisposeOnHide();

			return casualLauncherLogic;
		}

		public ILeagueLauncherScene CreateLeagueLauncher(ILeagueViewModel leagueViewModel, Func<MatchType, IPromise<Nothing>> showLoadout, IErrorView errorView, IChallengeController challengeController, string entityId, IPlayerViewModel playerViewModel)
		{
			var leagueLauncherSceneLogic = RegisterUi(new LeagueLauncherSceneLogic(mLogicRoot));
			leagueLauncherSceneLogic.SetData(leagueViewModel,showLoadout, challengeController, entityId, playerViewModel,mUiContext);
			leagueLauncherSceneLogic.Hidden += DisposeLauncherScenes;

			leagueLauncherSceneLogic.DisposeOnHide();
			
			return leagueLauncherSceneLogic;
		}

        public ISurvivalModeLauncherScene CreateSurvivalModeLauncher(ISurvivalModeViewModel survivalModeViewModel, ILeagueViewModel leagueViewModel, Func<MatchType, IPromise<Nothing>> showLoadout,
            IErrorView errorView, IChallengeController challengeController, string entityId, IPlayerViewModel playerViewModel)
		{
            var survivalModeLauncherSceneLogic = RegisterUi(new SurvivalModeLauncherSceneLogic(mLogicRoot));
            survivalModeLauncherSceneLogic.SetData(survivalModeViewModel, showLoadout, challengeController, entityId, playerViewModel, mUiContext);
            survivalModeLauncherSceneLogic.Hidden += DisposeLauncherScenes;

            survivalModeLauncherSceneLogic.DisposeOnHide();

            return survivalModeLauncherSceneLogic;
		}

		/// <summary>
		/// Same as Destroy&lt;T&gt;(true), so a missing scene type is reported as a warning.
		/// </summary>
		public void Destroy<T>()
		{
			Destroy<T>(true);
		}
	  
		public ILeaderboardScene CreateLeagueBoard(ILeagueBoardViewModel viewModel, IPlayerViewModel player, string entityId, Action<ILeaderboardScene> closeCallback)
		{
			// closeCallback + OnDisposed combines the delegates: one invocation calls the caller's
			// callback first, then OnDisposed. If closeCallback is null, Delegate.Combine returns
			// just OnDisposed, so registry removal still happens.
			var leaderBoard = RegisterUi(new LeaderboardSceneLogic(mLogicRoot, closeCallback + OnDisposed, entityId, mUiContext));
			leaderBoard.SetData(viewModel,player);
			return leaderBoard;
		}

		public ILeagueScene CreateLeagueScene(ILeagueViewModel leagueViewModel, IPlayerViewModel playerViewModel, Action<ILeagueBoardViewModel,IPlayerViewModel, Action> showLeagueBoard, Action<ILeagueScene> closeCallback, IClientMasterImageViewModel clientMasterImageViewModel)
		{
			var leagueSceneLogic = RegisterUi(new LeagueSceneLogic(mLogicRoot, closeCallback + OnDisposed , mUiContext));
			leagueSceneLogic.SetData(leagueViewModel, playerViewModel, showLeagueBoard, clientMasterImageViewModel);
			return leagueSceneLogic;
		}

		public ILeagueTierStartScene CreateLeagueWelcome(ILeagueSignupViewModel leagueSignup, Action<ILeagueTierStartScene> closeCallback, Action onSignupCallback)
		{
			// The close callback is combined with OnDisposed as in CreateLeagueBoard;
			// onSignupCallback is passed through separately.
			var welcome = RegisterUi(new LeagueTierStartSceneLogic(mLogicRoot, closeCallback + OnDisposed, onSignupCallback));
			welcome.SetData(leagueSignup, mUiContext);
			return welcome;
		}

		public ILeagueTierScene CreateLeagueRankDeterminationScreen(ILeagueSignupViewModel leagueSignup, Action<ILeagueTierScene> closeCallback)
		{
			var rankDetermination = RegisterUi(new LeagueTierSceneLogic(mLogicRoot, closeCallback + OnDisposed, mUiContext));
			rankDetermination.SetData(leagueSignup);
			return rankDetermination;
		}


		public void ShowComingSoonDialog()
		{
			// The dialog is registered before the view model is built, because the OK action's
			// lambda captures okDialog and hides and then disposes that same instance.
			var okDialog  = RegisterUi(new OkDialogSceneLogic(mLogicRoot));

			var viewModel = new OkDialogViewModel(
				LocalizationManager.Instance.TranslateText("OkDialogue_ComingSoonTitle"),
				LocalizationManager.Instance.TranslateText("OkDialogue_ComingSoonMessage"),
				LocalizationManager.Instance.TranslateText("OkDialogue_ComingSoonOkButton"), () => { okDialog.Hide(); okDialog.Dispose();});
			okDialog.SetData(viewModel, mUiContext);
			okDialog.Show();
		}

		public void ShowMapRequirementNotfulfilledScreen(AchievementPresentationData achievementData)
		{
			// missing.Hide is its own close action. Together with DisposeOnHide, pressing close
			// hides the dialog, which then leads on to its disposal; DisposeOnHide is set before
			// Show.
			var missing = RegisterUi(new AchievementMissingDialogSceneLogic(mLogicRoot));
			missing.SetData(achievementData, missing.Hide, mUiContext);
			missing.DisposeOnHide();
			missing.Show();

		}

		public ILeagueTierEndScene CreateLeagueInitialRankScreen(ILeagueSignupViewModel leagueSignup, Action<ILeagueTierEndScene> closeCallback)
		{
			var result = RegisterUi(new LeagueTierEndSceneLogic(mLogicRoot, closeCallback + OnDisposed));
			result.SetData(leagueSignup);
			return result;
		}

		public INewsWindowScene CreateNewsWindowScene()
		{
			return RegisterUi(new NewsWindowSceneLogic(mLogicRoot));
		}

		public IShopScene CreateItemShop(Action<IShopScene> onClose, Action openHardCurrencyShop, ILoadoutManagmentService characterLoadoutManagment, ILoadoutManagmentService shipLoadoutManagment, ILoadoutManagmentService shellLoadoutManagment, IContentViewModelPool contentViewModelPool, IBalanceViewModels balanceViewModels)
		{
			// onClose + OnDisposed runs the caller's callback first and then removes the shop from
			// the registry.
			var shopSceneLogic = RegisterUi(new ShopSceneLogic(mLogicRoot,
				characterLoadoutManagment, shipLoadoutManagment, shellLoadoutManagment, onClose + OnDisposed, openHardCurrencyShop, mUiContext));
			
			// The same paging view model is used twice: it is given to SetData before Show and to
			// LateSetData after Show, and that order is kept here.
			var pagingViewModel = new PagingViewModel<IContentViewModel>(8); 
			shopSceneLogic.SetData(pagingViewModel, contentViewModelPool, balanceViewModels);
			shopSceneLogic.Show();
			shopSceneLogic.LateSetData(pagingViewModel);

			return shopSceneLogic;
		}

		public IPlayerProfileScene CreatePlayerProfileScene()
		{
			var profileScene = RegisterUi(new PlayerProfileSceneLogic(mLogicRoot, OnDisposed, mUiContext));

			return profileScene;

		}

		public ILevelUpScene CreateLevelUpScene()
		{
			var levelupScene = RegisterUi(new LevelUpSceneLogic(mLogicRoot, mUiContext));

			levelupScene.Show();
			return levelupScene;
		}

		public IInfoScene CreateAndShowInfoScene(IContentViewModel content, Action<IInfoScene> onClose)
		{
			// The scene is marked DisposeOnHide right after creation. The local Action named
			// Dispose calls onClose with this scene and then Memory.ReleaseUnusedAndGc; it shadows
			// nothing in the scene.
			var infoScene = RegisterUi(new InfoSceneLogic(mLogicRoot, OnDisposed, mUiContext));

			Action Dispose = () => { onClose(infoScene); Memory.ReleaseUnusedAndGc(); };

			infoScene.DisposeOnHide();

			// The four type checks do not exclude each other. Content that implements several of
			// these interfaces gets SetData once for each, in the order ship, character, shell,
			// shell package, and content matching none gets no SetData.
			var shipContentViewModel = content as IShipContentViewModel;
			if(shipContentViewModel != null) infoScene.SetData(shipContentViewModel, Dispose);

			var characterContentViewModel = content as ICharacterContentViewModel;
			if(characterContentViewModel != null ) infoScene.SetData(characterContentViewModel, Dispose);

			var shellContentViewModel = content as IShellContentViewModel;
			if (shellContentViewModel != null) infoScene.SetData(shellContentViewModel, Dispose);

			var shellPackageContentVewModel = content as IShellPackageContentViewModel;
			if (shellPackageContentVewModel != null) infoScene.SetData(shellPackageContentVewModel, Dispose);

			return infoScene;
		}

		public IHardCurrencyScene CreateHardCurrencyShop()
		{
			// The close callback is DisposeHardCurrencyShop, so closing destroys every registered
			// hard currency scene, not just this one, before memory is released.
			var shop = RegisterUi(new HardCurrencySceneLogic(mLogicRoot, DisposeHardCurrencyShop, mUiContext));

			return shop;
		}

		void DisposeHardCurrencyShop()
		{
			Destroy<HardCurrencySceneLogic>();
			Memory.ReleaseUnusedAndGc();
		}

		/// <summary>
		/// Destroy logs a warning for each launcher type that is not open. Usually only one
		/// launcher exists, so two of these three calls find nothing; the memory release runs after
		/// all three.
		/// </summary>
		void DisposeLauncherScenes()
		{
			Destroy<LeagueLauncherSceneLogic>();
			Destroy<CasualLauncherSceneLogic>();
            Destroy<SurvivalModeLauncherSceneLogic>();
            Memory.ReleaseUnusedAndGc();
		}

		public IThankYouDialogScene CreateThankYou()
		{
			return RegisterUi(new ThankYouDialogSceneLogic(mLogicRoot));
		}

		public IRotationViewer CreateRotationViewer(IRotationViewerViewModel rotationViewerViewModel, Action<IRotationViewer> onFinishedCallback, IBalanceViewModels balanceViewModels)
		{
			// Not registered, so the caller owns the viewer; onFinishedCallback is passed on to it
			// unchanged.
			return new RotationViewer(onFinishedCallback, mUiFactory, rotationViewerViewModel, balanceViewModels, mUiContext);
		}

		public IMainGoalDisplayScene CreateMainGoalDisplayScene()
		{
			return RegisterUi(new MainGoalDisplaySceneLogic(mLogicRoot));
		}

		public IUpcomingDisplayScene CreateUpcomingDisplayScene()
		{
			return RegisterUi(new UpcomingDisplaySceneLogic(mLogicRoot));
		}

		public IAchievementScene CreateAchievementPopupScene()
		{
			// Gets OnDisposed, so its own disposal removes it from the registry.
			var scene = new AchievementSceneLogic(mLogicRoot, OnDisposed, mUiContext);
			return RegisterUi(scene);
		}


		public IReceivedChallengesDialogScene CreateReceivedChallengesDialogScene()
		{
			return RegisterUi(new ReceivedChallengesDialogSceneLogic(mLogicRoot));
		}

		public IChallengeDialogScene CreateChallengeDialogScene(IOutgoingChallengeRequestViewModel outgoingChallengeRequestViewModel, IErrorView errorView, float challengeTimeout)
		{
			// SetData runs before RegisterUi, so if SetData throws, the scene is never added to
			// the registry.
			var challengeDialogSceneLogic = new ChallengeDialogSceneLogic(mLogicRoot);
			challengeDialogSceneLogic.SetData(outgoingChallengeRequestViewModel, errorView, mUiContext, challengeTimeout);
			return RegisterUi(challengeDialogSceneLogic);
		}
	}
	
}
