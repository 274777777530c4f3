/*
 * Creates the view models behind the meta UI: loadout, league, profile, chat, friends,
 * matchmaking, quests, achievements, currency and news, plus dialogs and popups. Three read-write
 * properties hold shared context (the meta-gameplay instance, the achievement adapter and the
 * claim handler), which callers assign on the factory itself rather than passing it to each
 * method. Several creation methods take the same rotation info and observable league-joined flag,
 * so those views share one source for league state.
 */
using Dalvevio.Shop.Shared.DataTransferObjects;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.UserInterface.ViewModels.MetaUI.Content;
using RENSAREN.Client.Interfaces.ViewModels;
using RENSAREN.Client.Interfaces.ViewModels.Common;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.DailyQuests;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.HardCurrency;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Leagues;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Loadout;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Progression;
using RENSAREN.Client.UserInterface.ViewModels.MetaUI.Leagues;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Leagues;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Progression;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;
using System;
using Dalvevio.ChatAndFriends.Client.Api;
using RENSAREN.Client.Interfaces.ViewModels.Leagues;
using RENSAREN.Client.Interfaces.UserInterface.ViewModels.MetaUI.Leagues;
using RENSAREN.Client.Interfaces.Tutorial;
using RENSAREN.Client.Interfaces.Metagameplay.Progression;

namespace RENSAREN.Client.Interfaces.Metagameplay
{
    public interface IMetaGameplayViewmodelFactory
    {
        IMetaGameplayInstance MetaGameplayInstance { get; set; }
        IAchievementServiceAdapter AchievementServiceAdapter { get; set; }
        IClientAchievementClaimHandler ClientAchievementClaimHandler { get; set; }

        /// <summary>
        /// Takes the match type, the rotation info, and the tutorial-finished flag as an observable
        /// rather than a plain bool. It also takes both a fill-up service and a loadout filler,
        /// along with close and server-error callbacks supplied by the caller.
        /// </summary>
        ILoadoutScreenViewModel CreateLoadoutScreenViewModel(Action closeCallback, IMatchMakingViewModel matchMakingViewModel, MatchType matchType, string backButtonText, Action onServerErrorDisconnect, RotationInformationDto rotationInformationDto, IObservableValue<bool> tutorialFinished, bool leagueUnlocked, ILoadoutFillupService fillupService, ILoadoutFiller loadoutFiller);
        /// <summary>
        /// The pool is fed by the same rotation info and observable league-joined pair that the
        /// profile and rotation viewer creators receive.
        /// </summary>
        IContentViewModelPool CreateContentViewModelPool(RotationInformationDto rotationInformationDto, IObservableValue<bool> leagueJoined);
        /// <summary>
        /// Named Get rather than Create, as is GetDisplayNameChange; this contract does not fix
        /// whether it returns a new or a shared instance.
        /// </summary>
        IPlayerViewModel GetPlayerViewModel();
        /// <summary>
        /// The long argument names the achievement that unlocks the main goal, and it is read
        /// through the passed adapter, not through the property.
        /// </summary>
        IMainGoalDisplayViewModel CreateMainGoalDisplayViewModel(IAchievementServiceAdapter achievementServiceAdapter, long unlockAtAchievement);
        /// <summary>
        /// The incoming and outgoing challenge view models take the same challenge controller and
        /// other-player view model factory.
        /// </summary>
        IIncomingChallengeRequestsViewModel CreateIncomingChallengesViewModel(IChallengeController challengeController, IOtherPlayerViewModelFactory otherPlayerViewModelFactory);
        IOutgoingChallengeRequestViewModel CreateOutgoingChallengeRequestViewModel(IChallengeController challengeController,
            IOtherPlayerViewModelFactory otherPlayerViewModelFactory);
        ITutorialDialogViewModel CreateTutorial(TutorialPresentationData tutorial, Action closeCallback);
        IDisplayNameChangeViewModel GetDisplayNameChange();
        /// <summary>
        /// Both error creators return a plain OK dialog and take the close action from the caller.
        /// </summary>
        IOkDialogViewModel CreateSendError(Action onClose);
        IOkDialogViewModel CreateServerDisconnectError(Action onClose);
        IAchievementPopupViewModel CreateAchievementPopupViewModel(IAchievement achievement);
        /// <summary>
        /// Builds a chat view model with no session, while CreateChat builds one over the given
        /// session.
        /// </summary>
        IChatViewModel CreateNullChat();
        IChatViewModel CreateChat(ISession session);
        IPlayerProfileViewModel CreatePlayerProfileViewModel(RotationInformationDto rotationInformationDto, IObservableValue<bool> leagueJoined);
        ILeagueViewModel CreateLeagueViewModel();
        /// <summary>
        /// A league board is built from an existing league view model and one specific tier.
        /// </summary>
        ILeagueBoardViewModel CreateLeagueBoard(ILeagueViewModel leagueViewModel, LeagueTier leagueTier);
        IClientMasterImageViewModel CreateClientMasterImageViewModel();
        IHardCurrencyShopViewModel CreateHardCurrencyShopViewModel();
        IHardCurrencyBalanceViewModel CreateHardCurrencyBalanceViewModel();
        /// <summary>
        /// The extra flag marks the first rotation after the tutorial.
        /// </summary>
        IRotationViewerViewModel CreateRotationViewerViewModel(RotationInformationDto rotationInformationDto, IObservableValue<bool> leagueJoined, bool firstRotationAfterTutorial);
        /// <summary>
        /// Returns a show/hide manager rather than a view model; the flag sets whether it starts
        /// shown.
        /// </summary>
        IShowHideManager CreateLeaderBoardViewModel(bool initiallyShown);
        /// <summary>
        /// Both the search and friends-list creators take the client's own friends list controller,
        /// written fully qualified.
        /// </summary>
        ILeaguePlayerSearchViewModel CreateLeaguePlayerSearchViewModel(IOtherPlayerViewModelFactory viewModelFactory, RENSAREN.Client.Interfaces.Metagameplay.Friends.IFriendsListController friendsList);
        IFriendsListViewModel CreateFriendsList(RENSAREN.Client.Interfaces.Metagameplay.Friends.IFriendsListController friendsList, IChatChannelViewModel metaGameplayChat);
        /// <summary>
        /// Matchmaking receives the meta controller, a search view model factory, a callback that
        /// closes the loadout, a retry flag and a cancel callback.
        /// </summary>
        IMatchMakingViewModel CreateMatchmakingViewModel(IMetaGameplayController metagameplayController, IMatchmakingSearchViewModelFactory matchmakingFactory, Action closeLoadout, bool shouldRetryMatchMaking, Action onCancelMatch);
        IDailyQuestOverviewViewModel CreateDailyQuestOverview();
        IAchievementListViewModel CreateAchievementListViewModel();
        IInventoryNotificationViewModel CreateInventoryNotification();
        IFactionTrophyOverviewViewModel CreateFactionTrophyOverviewViewModel();
        IBalanceViewModels CreateBalanceViewModels();
        INewsWindowViewModel CreateNewsWindowViewModel();
        /// <summary>
        /// Survival mode has both a simple leaderboard and a separate survival mode view model.
        /// </summary>
        ISimpleLeaderBoardViewModel CreateSurvivalModeLeaderBoard();
        ISurvivalModeViewModel CreateSurvivalModeLeaderBoardViewModel();
    }
}
