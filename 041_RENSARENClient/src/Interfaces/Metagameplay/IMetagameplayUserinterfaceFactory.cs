/*
 * Creates, tracks and disposes the meta game's UI scenes. Each Create method takes the view models
 * and callbacks that one scene needs and returns that scene's interface. The view models mostly
 * come from the view model factory, while the loadout management services, balance view models,
 * error view and challenge controller are passed through to several scenes. ActiveElements exposes
 * the scenes it currently tracks, and RegisterForDisposal, OnDisposed, Destroy,
 * CloseBackgroundElements and Dispose manage their lifetime. Info-screen and buy-flow creation are
 * inherited from two other factory contracts.
 */
using System;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.UserInterface.AchievementScene;
using RENSAREN.Client.Interfaces.UserInterface.AccountNameScene;
using RENSAREN.Client.Interfaces.UserInterface.CasualLauncherScene;
using RENSAREN.Client.Interfaces.UserInterface.ChallengeDialogScene;
using RENSAREN.Client.Interfaces.UserInterface.ChatScene;
using RENSAREN.Client.Interfaces.UserInterface.DailyQuestDialogScene;
using RENSAREN.Client.Interfaces.UserInterface.FactionTrophiesClaimScene;
using RENSAREN.Client.Interfaces.UserInterface.FactionTrophiesScene;
using RENSAREN.Client.Interfaces.UserInterface.GeneralBackgroundScene;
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
using RENSAREN.Client.Interfaces.UserInterface.PlayerBarScene;
using RENSAREN.Client.Interfaces.UserInterface.PlayerProfileScene;
using RENSAREN.Client.Interfaces.UserInterface.ReceivedChallengesDialogScene;
using RENSAREN.Client.Interfaces.UserInterface.RateTheGameScene;
using RENSAREN.Client.Interfaces.UserInterface.SettingsScene;
using RENSAREN.Client.Interfaces.UserInterface.ShopScene;
using RENSAREN.Client.Interfaces.UserInterface.SurvivalModeLauncherScene;
using RENSAREN.Client.Interfaces.UserInterface.TutorialScene;
using RENSAREN.Client.Interfaces.UserInterface.UpcomingDisplayScene;
using RENSAREN.Client.Interfaces.UserInterface.ViewModels.MetaUI.Content;
using RENSAREN.Client.Interfaces.UserInterface.ViewModels.MetaUI.Leagues;
using RENSAREN.Client.Interfaces.ViewModels;
using RENSAREN.Client.Interfaces.ViewModels.Common;
using RENSAREN.Client.Interfaces.ViewModels.Leagues;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.DailyQuests;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.HardCurrency;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Leagues;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Loadout;
using RENSAREN.Client.UserInterface.ViewModels.MetaUI.Leagues;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;
using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.Shop.Shared.DataTransferObjects;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.MissionBonusReward;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Progression;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;
using System.Collections.Generic;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Progression;
using RENSAREN.Client.Interfaces.UserInterface.CouponScene;
using RENSAREN.Client.Interfaces.UserInterface.CouponClaimScene;

namespace RENSAREN.Client.Interfaces.Metagameplay
{
    public interface IMetagameplayUserinterfaceFactory : IInfoScreenFactory, IBuyFlowUserInterfaceFactory
    {
        ISettingsScene CreateSettingsScene(ISettingsSceneViewModel settingsSceneViewModel);
        IRateTheGameScene CreateRateTheGameScene();
        IPlayerBarScene CreatePlayerBarScene(IPlayerViewModel playerBarViewModel);
        /// <summary>
        /// The send-error callback and observable channel pair with the view model factory's
        /// CreateSendError and the UI controller's observable chat channel.
        /// </summary>
        IChatScene CreateChat(System.Action onSendError, IObservableValue<IChatChannelViewModel> chatChannelViewModel);
        ITutorialScene GetTutorialScene(ITutorialDialogViewModel viewModel);
        /// <summary>
        /// Takes one loadout management service each for characters, ships and shells, matching the
        /// three on the meta-gameplay instance, plus an inventory notification view model.
        /// </summary>
        ILoadoutScene CreateLoadout(IMatchMakingViewModel matchMakingViewModel, ILoadoutScreenViewModel loadoutViewModel,
            ILoadoutManagmentService characterLoadoutManagment, ILoadoutManagmentService shipLoadoutManagment,
            ILoadoutManagmentService shellLoadoutManagment, IInventoryNotificationViewModel inventoryNotification);
        /// <summary>
        /// Menu actions arrive as callbacks: open the profile, start a challenge by int id, fire a
        /// ulong trigger, and open the daily quest overview, which is handed its own close action.
        /// A pre-built main goal display scene, balances, rotation info and the achievement adapter
        /// complete the menu.
        /// </summary>
        IMainMenuScene CreateMainMenu(IMainMenuViewModel mainMenuViewModel, System.Action openPlayerProfile,
            System.Action<int> startChallenge, System.Action<ulong> trigger, IMainGoalDisplayScene mainGoalDisplayScene,
            IInventoryNotificationViewModel dailyQuestDialogScene, Action<Action> openDailyQuestOverview,
            IBalanceViewModels balanceViewModels, RotationInformationDto rotationInformation, IAchievementServiceAdapter achievementServiceAdapter);
        IAccountNameScene CreateAccountNameScene(IDisplayNameChangeViewModel viewModel, System.Action onClose);
        /// <summary>
        /// A plain method, because this interface does not extend IDisposable, so a using block
        /// cannot call it.
        /// </summary>
        void Dispose();
        /// <summary>
        /// The close callback receives the leaderboard scene itself.
        /// </summary>
        ILeaderboardScene CreateLeagueBoard(ILeagueBoardViewModel viewModel, IPlayerViewModel player, string entityId, System.Action<ILeaderboardScene> closeCallback);
        /// <summary>
        /// showLeagueBoard lets the league scene request a board from a board and player view
        /// model, with an Action as its third argument; the close callback receives the league
        /// scene.
        /// </summary>
        ILeagueScene CreateLeagueScene(ILeagueViewModel leagueViewModel, IPlayerViewModel playerViewModel,
            System.Action<ILeagueBoardViewModel, IPlayerViewModel, System.Action> showLeagueBoard,
            System.Action<ILeagueScene> closeCallback, IClientMasterImageViewModel clientMasterImageViewModel);

        /// <summary>
        /// The welcome, rank determination and initial rank screens all take the same league signup
        /// view model and pass their own scene to the close callback; only the welcome screen has a
        /// signup callback.
        /// </summary>
        ILeagueTierStartScene CreateLeagueWelcome(ILeagueSignupViewModel leagueSignup,
            System.Action<ILeagueTierStartScene> closeCallback, System.Action onSignupCallback);
        ILeagueTierScene CreateLeagueRankDeterminationScreen(ILeagueSignupViewModel leagueSignup, System.Action<ILeagueTierScene> closeCallback);
        void ShowComingSoonDialog();
        ILeagueTierEndScene CreateLeagueInitialRankScreen(ILeagueSignupViewModel leagueSignup, System.Action<ILeagueTierEndScene> closeCallback);
        INewsWindowScene CreateNewsWindowScene();
        /// <summary>
        /// The shop scene gets the three loadout services, the content view model pool and the
        /// balances; openHardCurrencyShop is the action it is given for the hard currency shop.
        /// </summary>
        IShopScene CreateItemShop(System.Action<IShopScene> onClose, System.Action openHardCurrencyShop,
            ILoadoutManagmentService characterLoadoutManagment, ILoadoutManagmentService shipLoadoutManagment,
            ILoadoutManagmentService shellLoadoutManagment, IContentViewModelPool contentViewModelPool, IBalanceViewModels balanceViewModels);
        
        IPlayerProfileScene CreatePlayerProfileScene();
        ILevelUpScene CreateLevelUpScene();
        /// <summary>
        /// The sequence of scenes this factory currently tracks, as opposed to one created scene.
        /// </summary>
        IEnumerable<IUserInterfaceScene> ActiveElements { get; }
        void ShowMapRequirementNotfulfilledScreen(AchievementPresentationData achievementData);
        /// <summary>
        /// onFinishedCallback receives the viewer, whose ShowNext takes its own close action.
        /// </summary>
        IRotationViewer CreateRotationViewer(IRotationViewerViewModel rotationViewerViewModel, Action<IRotationViewer> onFinishedCallback, IBalanceViewModels balanceViewModels);
        /// <summary>
        /// Both OnDisposed and RegisterForDisposal take any scene through the base scene interface,
        /// so lifetime tracking does not depend on the scene type.
        /// </summary>
        void OnDisposed(IUserInterfaceScene element);
        ILeaderboardButtonScene CreateLeaderBoardButton(IShowHideManager createShowHideManager, IMainMenuViewModel mainMenuViewModel, IPlayerViewModel playerViewModel);
        /// <summary>
        /// All three launchers share showLoadout, which maps a match type to a promise of Nothing,
        /// plus an error view and a challenge controller; the league and survival launchers also
        /// need the entity id and the player view model.
        /// </summary>
        ICasualLauncherScene CreateCasualLauncher(Func<MatchType, IPromise<Nothing>> showLoadout, IErrorView errorView, ILeaguePlayerSearchViewModel leaguePlayerSearchViewModel, IChallengeController challengeController);
        ILeagueLauncherScene CreateLeagueLauncher(ILeagueViewModel leagueViewModel, Func<MatchType, IPromise<Nothing>> showLoadout, IErrorView errorView, IChallengeController challengeController, string entityId, IPlayerViewModel playerViewModel);
        ISurvivalModeLauncherScene CreateSurvivalModeLauncher(ISurvivalModeViewModel survivalModeViewModel, ILeagueViewModel leagueViewModel, Func<MatchType, IPromise<Nothing>> showLoadout, IErrorView errorView, IChallengeController challengeController, string entityId, IPlayerViewModel playerViewModel);
        /// <summary>
        /// Selected by type argument only, with no instance passed in.
        /// </summary>
        void Destroy<T>();
        IMainGoalDisplayScene CreateMainGoalDisplayScene();
        IUpcomingDisplayScene CreateUpcomingDisplayScene();
        IAchievementScene CreateAchievementPopupScene();
        IReceivedChallengesDialogScene CreateReceivedChallengesDialogScene();
        /// <summary>
        /// Takes the outgoing request view model, an error view and a float challenge timeout.
        /// </summary>
        IChallengeDialogScene CreateChallengeDialogScene(IOutgoingChallengeRequestViewModel outgoingChallengeRequestViewModel, IErrorView errorView, float challengeTimeout1);
        void CloseBackgroundElements();
        void RegisterForDisposal(IUserInterfaceScene scene);
        IGeneralBackgroundScene CreateGeneralBackground();
        IDailyQuestDialogScene CreateDailyQuestOverview();
        IFactionTrophiesScene CreateFactionTrophiesScene();
        IFactionTrophiesClaimScene CreateFactionTrophiesClaimScene();
        IMetaUiBorderScene CreateMetaUiBorder();
        ICouponScene CreateCouponScene();
        ICouponClaimScene CreateCouponClaimScene();
    }
}
