/*
 * Builds the view models behind the meta-game screens: loadout, matchmaking, leagues,
 * achievements, daily quests, chat, shop, news and error dialogs. The constructor stores the
 * services and copies a few settings out of BaseConfiguration. MetaGameplayInstance,
 * AchievementServiceAdapter and ClientAchievementClaimHandler are public settable properties, and
 * they must be assigned before any method that reads them is called. Two instances are created
 * once and then shared. The master image view model is built by CreateClientMasterImageViewModel
 * and later handed to content pools and matchmaking. The player view model is built on first
 * request and returned by both GetPlayerViewModel and GetDisplayNameChange.
 */
using System;
using System.Linq;
using Dalvevio.AccountSystem.Client;
using Dalvevio.ChatAndFriends.Client.Api;
using Dalvevio.Core.Compatibility;
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.Shop.Shared.DataTransferObjects;
using Dalvevio.Unity.LocalizationManagment;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces;
using RENSAREN.Client.Interfaces.APlayLibraries.Containment;
using RENSAREN.Client.Interfaces.Configuration;
using RENSAREN.Client.Interfaces.Metagameplay;
using RENSAREN.Client.Interfaces.Metagameplay.Friends;
using RENSAREN.Client.Interfaces.Metagameplay.HardCurrency;
using RENSAREN.Client.Interfaces.Metagameplay.MasterImage;
using RENSAREN.Client.Interfaces.Metagameplay.Progression;
using RENSAREN.Client.Interfaces.Metagameplay.Shop;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.UserInterface.Paging;
using RENSAREN.Client.Interfaces.UserInterface.ViewModels.MetaUI.Content;
using RENSAREN.Client.Interfaces.UserInterface.ViewModels.MetaUI.Leagues;
using RENSAREN.Client.Interfaces.ViewModels;
using RENSAREN.Client.Interfaces.ViewModels.Common;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.DailyQuests;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.HardCurrency;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Leagues;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Loadout;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Progression;
using RENSAREN.Client.UserInterface;
using RENSAREN.Client.UserInterface.Paging;
using RENSAREN.Client.UserInterface.ViewModels;
using RENSAREN.Client.UserInterface.ViewModels.Common;
using RENSAREN.Client.UserInterface.ViewModels.MetaUI;
using RENSAREN.Client.UserInterface.ViewModels.MetaUI.Content;
using RENSAREN.Client.UserInterface.ViewModels.MetaUI.DailyQuests;
using RENSAREN.Client.UserInterface.ViewModels.MetaUI.HardCurrency;
using RENSAREN.Client.UserInterface.ViewModels.MetaUI.Leagues;
using RENSAREN.Client.UserInterface.ViewModels.MetaUI.Loadout;
using RENSAREN.Client.UserInterface.ViewModels.MetaUI.Progression;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Leagues;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Progression;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;
using RENSAREN.ServerClientCommons.Metagameplay;
using RENSAREN.ServerClientCommons.Metagameplay.Progression;
using RENSAREN.UnityCommons.Interfaces.Utilities;
using IChatViewModel = RENSAREN.Client.Interfaces.ViewModels.MetaUI.IChatViewModel;
using ISurvivalModeViewModel = RENSAREN.Client.UserInterface.ViewModels.MetaUI.Leagues.ISurvivalModeViewModel;
using LeagueTier = RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Leagues.LeagueTier;

namespace RENSAREN.Client.Metagameplay
{
    public class MetaGameplayViewmodelFactory : IMetaGameplayViewmodelFactory
    {
        private readonly IStaticGameData mStaticGameData;
        private readonly IMetaGameplayCommunicationAdapter mMetaGameplayCommunicationAdapter;
        private readonly BaseConfiguration mBaseConfiguration;
        private readonly IUiConfiguration mUiConfig;
        private readonly RENSAREN.Core.Compability.Interfaces.Timing.IUpdateDispatcher mUpdateDispatcher;
        private readonly IServiceFactory mServiceFactory;
        /// <summary>
        /// Copied once from the chat configuration's ChatMessageThreshold and given to every
        /// ChatViewModel this factory creates.
        /// </summary>
        private readonly int mMessageLimit;
        private readonly IErrorView mErrorView;
        private readonly IDisplayNameResolver mDisplayNameResolver;
        private readonly RENSAREN.ServerClientCommons.Interfaces.Gameworld.StaticGameData.IStaticData mStaticData;
        private readonly IAccountSystemCommunication mAccountSystemCommunication;
        /// <summary>
        /// Cache filled by CreatePlayerViewModel. It is null until the first GetPlayerViewModel or
        /// GetDisplayNameChange call, and the same object is returned afterwards.
        /// </summary>
        private PlayerViewModel mPlayerViewModel;
        private readonly ILeagueSeasonCalculator mLeagueSeasonCalculator;
        private readonly IBuyFlowController mBuyFlowController;
        private readonly IInAppPurchaseServiceProvider mInAppPurchaseServiceProvider;
        private readonly IRemoteFileLoader mRemoteFileLoader;
        private readonly PaymentModelConfig mPaymentModelConfig;
        /// <summary>
        /// Shared image lookup given to the master image view model, chat, league boards and the
        /// survival-mode board.
        /// </summary>
        private IMasterImageRemoteLookupUtility MasterImageRemoteLookup { get; set; }
        /// <summary>
        /// Null until CreateClientMasterImageViewModel runs. CreateContentViewModelPool and
        /// CreateMatchmakingViewModel pass along whatever is stored at the moment they are called.
        /// </summary>
        private IClientMasterImageViewModel MasterImageViewModel { get; set; }

        /// <summary>
        /// Reads baseConfiguration.UI and baseConfiguration.Chat immediately, so both must be
        /// non-null at construction. The message threshold is copied as an int, so later changes to
        /// the configuration value do not reach this factory.
        /// </summary>
        public MetaGameplayViewmodelFactory(IStaticGameData staticGameData, IMetaGameplayCommunicationAdapter metaGameplayCommunicationAdapter, BaseConfiguration baseConfiguration, RENSAREN.Core.Compability.Interfaces.Timing.IUpdateDispatcher updateDispatcher, IServiceFactory serviceFactory, IErrorView view, IDisplayNameResolver displayNameResolver, RENSAREN.ServerClientCommons.Interfaces.Gameworld.StaticGameData.IStaticData staticData, IAccountSystemCommunication accountSystemCommunication, ILeagueSeasonCalculator leagueSeasonCalculator, IBuyFlowController buyFlowController, IMasterImageRemoteLookupUtility masterImageRemoteLookup, IInAppPurchaseServiceProvider inAppPurchaseServiceProvider, IRemoteFileLoader remoteFileLoader, PaymentModelConfig paymentModelConfig)
        {
            mLeagueSeasonCalculator = leagueSeasonCalculator;
            mBuyFlowController = buyFlowController;
            mInAppPurchaseServiceProvider = inAppPurchaseServiceProvider;
            mRemoteFileLoader = remoteFileLoader;
            mPaymentModelConfig = paymentModelConfig;
            MasterImageRemoteLookup = masterImageRemoteLookup;
            mStaticGameData = staticGameData;
            mMetaGameplayCommunicationAdapter = metaGameplayCommunicationAdapter;
            mBaseConfiguration = baseConfiguration;
            mUiConfig = mBaseConfiguration.UI;
            mUpdateDispatcher = updateDispatcher;
            mServiceFactory = serviceFactory;
            mMessageLimit = mBaseConfiguration.Chat.ChatMessageThreshold;
            mErrorView = view;
            mDisplayNameResolver = displayNameResolver;
            mStaticData = staticData;
            mAccountSystemCommunication = accountSystemCommunication;
        }

        /// <summary>
        /// Builds a fresh content pool and wraps the matchmaking calls in lambdas. The screen can
        /// then ready the client, start matchmaking for the captured matchType, or abort, all on
        /// the given matchMakingViewModel.
        /// </summary>
        public ILoadoutScreenViewModel CreateLoadoutScreenViewModel(Action closeCallback, IMatchMakingViewModel matchMakingViewModel, MatchType matchType, string backButtonText, Action onServerErrorDisconnect, RotationInformationDto rotationInformationDto, IObservableValue<bool> tutorialFinished, bool leagueUnlocked, ILoadoutFillupService fillupService, ILoadoutFiller loadoutFiller)
        {         
            // The tutorialFinished value is what the pool receives in its leagueJoined parameter.
            var contentViewModelPool = CreateContentViewModelPool(rotationInformationDto, tutorialFinished);

            // The lambdas defer each matchmaking call until the screen invokes it, so
            // matchMakingViewModel is only reached at that moment and not while this method runs.
            return new LoadoutScreenViewModel(() => matchMakingViewModel.ReadyClient(), closeCallback, contentViewModelPool, () => matchMakingViewModel.StartMatchmaking(matchType), () => matchMakingViewModel.AbortMatchmaking(), fillupService, loadoutFiller, leagueUnlocked, tutorialFinished, mPaymentModelConfig);
        }

        /// <summary>
        /// Creates a new pool on every call, with no caching. MetaGameplayInstance and
        /// MasterImageViewModel are read at call time, so a pool built before those are set
        /// receives null.
        /// </summary>
        public IContentViewModelPool CreateContentViewModelPool(RotationInformationDto rotationInformationDto, IObservableValue<bool> leagueJoined)
        {
            return new ContentViewModelPool(mBaseConfiguration, mStaticGameData, mStaticData, MetaGameplayInstance, mBuyFlowController, MasterImageViewModel, rotationInformationDto, new UniqueItemMetadataExtractor(mStaticGameData), leagueJoined, mPaymentModelConfig);
        }

        /// <summary>
        /// Dereferenced by the achievement list, inventory notification, daily quest, player and
        /// balance methods. Those throw a NullReferenceException if this is still unset.
        /// </summary>
        public IMetaGameplayInstance MetaGameplayInstance { get; set; }
        /// <summary>
        /// Used by the AchievementFactory in the trophy overview and daily quests.
        /// CreateAchievementListViewModel reads MetaGameplayInstance.AchievementServiceAdapter
        /// instead, so the two sources can differ.
        /// </summary>
        public IAchievementServiceAdapter AchievementServiceAdapter { get; set; }
        public IClientAchievementClaimHandler ClientAchievementClaimHandler { get; set; }

        /// <summary>
        /// The leaderboard here is only a show/hide state, seeded with initiallyShown.
        /// </summary>
        public IShowHideManager CreateLeaderBoardViewModel(bool initiallyShown)
        {
            return new ShowHideManager(initiallyShown);
        }

        public IAchievementListViewModel CreateAchievementListViewModel()
        {
            return new AchievementListViewModel(MetaGameplayInstance.AchievementServiceAdapter, mStaticData.StaticMetagameplayData.Achievements, mStaticData.PresentationData);
        }

        public IInventoryNotificationViewModel CreateInventoryNotification()
        {
            return new InventoryNotificationViewModel(MetaGameplayInstance.InventoryViewModel, mStaticGameData);
        }

        public IFactionTrophyOverviewViewModel CreateFactionTrophyOverviewViewModel()
        {
            var factory = new AchievementFactory(mStaticData.StaticMetagameplayData.Achievements, mStaticData.PresentationData, AchievementServiceAdapter);
            return new FactionTrophyOverviewViewModel(ClientAchievementClaimHandler, factory);
        }

        /// <summary>
        /// Returns null when the static data has no achievement with the same ServiceId, or when
        /// that entry has ShowNotification off. Callers must handle the null result. For example,
        /// an achievement whose ServiceId is missing from StaticMetagameplayData.Achievements
        /// yields null and no popup.
        /// </summary>
        public IAchievementPopupViewModel CreateAchievementPopupViewModel(IAchievement achievement)
        {
            // The null check comes first because Any() throws an ArgumentNullException on a null
            // sequence. A null ReferencedAchievements is therefore treated like an empty one and
            // gives false.
            bool hasReferencedAchievement = achievement.ReferencedAchievements != null && achievement.ReferencedAchievements.Any();
            var data = mStaticData.StaticMetagameplayData.Achievements.FirstOrDefaultAotCompatible(a => a.ServiceId == achievement.ServiceId);
            if (data == null || !data.ShowNotification)
                return null;

            // Presentation data is keyed by the static entry's Id cast to int, not by the
            // ServiceId used in the lookup above.
            var presentationData = mStaticData.PresentationData.Achievements((int)data.Id);
            return new AchievementPopupViewModel(presentationData,data.Reward, hasReferencedAchievement);
        }

        /// <summary>
        /// Lazy create-once: the first call builds the view model and stores it, and every later
        /// call returns that same instance. Content pools and matchmaking view models built before
        /// the first call got null.
        /// </summary>
        public IClientMasterImageViewModel CreateClientMasterImageViewModel()
        {
            return MasterImageViewModel ?? (MasterImageViewModel = new ClientMasterImageViewModel(MasterImageRemoteLookup, mAccountSystemCommunication, mUiConfig.DefaultMasterImageId));
        }

        public IPagingViewModel<T> CreatePagingViewModel<T>(int pageSize)
        {
            return new PagingViewModel<T>(pageSize);
        }

        public ILeaguePlayerSearchViewModel CreateLeaguePlayerSearchViewModel(IOtherPlayerViewModelFactory viewModelFactory, IFriendsListController friendsList)
        {
            // Player search pages its results ten at a time. It builds its PagingViewModel
            // directly rather than through CreatePagingViewModel.
            return new LeaguePlayerSearchViewModel(mAccountSystemCommunication, viewModelFactory, new PagingViewModel<IOtherPlayerViewModel>(10), mErrorView, friendsList);
        }

        public IFriendsListViewModel CreateFriendsList(IFriendsListController friendsList, IChatChannelViewModel metaGameplayChat)
        {
            return new FriendsListViewModel(friendsList, metaGameplayChat);
        }

        public IPlayerProfileViewModel CreatePlayerProfileViewModel(RotationInformationDto rotationInformationDto, IObservableValue<bool> leagueJoined)
        {
            // The profile uses untyped pages of 20 entries and a fresh content pool built from the
            // given rotation and leagueJoined flag.
            return new PlayerProfileViewModel(CreatePagingViewModel<object>(20), CreateContentViewModelPool(rotationInformationDto, leagueJoined));
        }

        public IMatchMakingViewModel CreateMatchmakingViewModel(IMetaGameplayController metagameplayController, IMatchmakingSearchViewModelFactory matchmakingFactory, Action closeLoadout, bool shouldRetryMatchMaking, Action onCancelMatch)
        {
            // Each matchmaking view model gets its own new TimeProvider, plus the master image
            // view model as it is stored at this moment.
            return new MatchMakingViewModel(mMetaGameplayCommunicationAdapter, metagameplayController, mErrorView, closeLoadout, matchmakingFactory, MasterImageViewModel, new Dalvevio.Core.Compatibility.TimeProvider(), shouldRetryMatchMaking, onCancelMatch);
        }

        public IDailyQuestOverviewViewModel CreateDailyQuestOverview()
        {
            var factory = new AchievementFactory(mStaticData.StaticMetagameplayData.Achievements, mStaticData.PresentationData, AchievementServiceAdapter);
            // Needs MetaGameplayInstance set for its DailyQuestController. The achievement factory
            // is rebuilt on every call.
            return new DailyQuestOverviewViewModel(MetaGameplayInstance.DailyQuestController, mStaticData.StaticMetagameplayData, factory, ClientAchievementClaimHandler);

        }

        /// <summary>
        /// Returns the cached instance, so the player view and the name-change view share the same
        /// object and its state.
        /// </summary>
        public IPlayerViewModel GetPlayerViewModel()
        {
            return GetLazyPlayerViewModel();
        }

        public IMainGoalDisplayViewModel CreateMainGoalDisplayViewModel(IAchievementServiceAdapter achievementServiceAdapter, long unlockAtAchievement)
        {
            // Reads its adapter from the parameter rather than from the AchievementServiceAdapter
            // property.
            return new MainGoalDisplayViewModel(achievementServiceAdapter, mStaticData, ClientAchievementClaimHandler, new StaticGameDataHelper());
        }

        public IIncomingChallengeRequestsViewModel CreateIncomingChallengesViewModel(IChallengeController challengeController, IOtherPlayerViewModelFactory otherPlayerViewModelFactory)
        {
            return new IncomingChallengeRequestsViewModel(challengeController, mAccountSystemCommunication, otherPlayerViewModelFactory);
        }

        public IOutgoingChallengeRequestViewModel CreateOutgoingChallengeRequestViewModel(IChallengeController challengeController, IOtherPlayerViewModelFactory otherPlayerViewModelFactory)
        {
            return new OutgoingChallengeViewModel(challengeController, mAccountSystemCommunication, otherPlayerViewModelFactory);
        }

        public IDisplayNameChangeViewModel GetDisplayNameChange()
        {
            return GetLazyPlayerViewModel();
        }

        private PlayerViewModel GetLazyPlayerViewModel()
        {
            // CreatePlayerViewModel stores its result, so the ?? branch runs only while the cache
            // is empty. The player view model is therefore constructed once.
            return mPlayerViewModel ?? CreatePlayerViewModel();
        }

        private PlayerViewModel CreatePlayerViewModel()
        {
            // Pulls the account metadata, controller and achievement adapter from
            // MetaGameplayInstance, so that property must be set first. The current league must
            // also exist in static data, because its tiers feed the new LeagueTierCalculator.
            var playerSeasonViewModel = new PlayerSeasonViewModel(mAccountSystemCommunication, mLeagueSeasonCalculator, MetaGameplayInstance.AccountMetaDataViewModel, mUpdateDispatcher, mStaticData.StaticMetagameplayData.CurrentLeague, mServiceFactory, mMetaGameplayCommunicationAdapter, MetaGameplayInstance.MetaGameplayController, CreateLeagueTierCalculator(), MetaGameplayInstance.AchievementServiceAdapter, mStaticData.StaticMetagameplayData.AchievementFeatureUnlockRequirementData);
            // Storing the new instance here is what lets later calls reuse it.
            mPlayerViewModel = new PlayerViewModel(mAccountSystemCommunication) { PlayerSeasonViewModel = playerSeasonViewModel };
            return mPlayerViewModel;
        }

        public IChatViewModel CreateChat(ISession session)
        {
            // Each chat keeps at most the configured message threshold and resolves images through
            // the shared remote lookup.
            return new ChatViewModel(session, mMessageLimit, MasterImageRemoteLookup, mStaticData.Globals.ChatData);
        }

        /// <summary>
        /// onClose is passed on and runs when the dialog is closed.
        /// </summary>
        public IOkDialogViewModel CreateServerDisconnectError(Action onClose)
        {
            // Tokens are translated when the dialog is created, so the text follows the language
            // active at that moment.
            const string titleToken = "OkDialogue_DefaultErrorTitle";
            const string messageToken = "OkDialogue_ServerDisconnectMessage";
            const string okButtonToken = "OkDialogue_DefaultOkButton";

            return new OkDialogViewModel(LocalizationManager.Instance.TranslateText(titleToken), LocalizationManager.Instance.TranslateText(messageToken), LocalizationManager.Instance.TranslateText(okButtonToken), onClose);
        }

        public IChatViewModel CreateNullChat()
        {
            return new NullChatViewModel();
        }

        public ILeagueViewModel CreateLeagueViewModel()
        {
            // Passes the factory itself, giving the league view model access to this factory's
            // public methods.
            return new LeagueViewModel(mStaticData.StaticMetagameplayData.CurrentLeague, mStaticGameData.Maps, mUpdateDispatcher, this, mLeagueSeasonCalculator, new ChallengableViewModel());
        }

        public ISurvivalModeViewModel CreateSurvivalModeLeaderBoardViewModel()
        {
            return new SurvivalModeViewModel(this);
        }

        private LeagueTierCalculator CreateLeagueTierCalculator()
        {
            // Each call builds a new calculator from the current league's tier list.
            return new LeagueTierCalculator(mStaticData.StaticMetagameplayData.CurrentLeague.Tiers);
        }

        public ILeagueBoardViewModel CreateLeagueBoard(ILeagueViewModel leagueViewModel, LeagueTier leagueTier)
        {
            // Falls back to the previous season when CurrentSeason is null. For example, with
            // CurrentSeason null and PreviousSeason set to S, the board shows scores for S.
            var scoreBoardService = mServiceFactory.CreateScoreServiceForSeason(leagueViewModel.CurrentSeason ?? leagueViewModel.PreviousSeason, leagueViewModel.Tiers);
            return new LeagueBoardViewModel(scoreBoardService, leagueTier, mDisplayNameResolver, mErrorView, mUiConfig.LeagueOwnPlayerBackgroundColor, mUiConfig.LeagueDefaultFontColor, mUiConfig.LeagueOwnPlayerFontColor, MasterImageRemoteLookup);
        }

        public ISimpleLeaderBoardViewModel CreateSurvivalModeLeaderBoard()
        {
            // The scoreboard service is chosen by the fixed key "SurvivalMode".
            var scoreBoardService = mServiceFactory.CreateSimpleScoreboardService("SurvivalMode");
            return new SurvivalModeLeaderBoardViewModel(scoreBoardService, mErrorView, MasterImageRemoteLookup, mUiConfig.LeagueDefaultFontColor);
        }

        public ITutorialDialogViewModel CreateTutorial(TutorialPresentationData tutorial, Action closeCallback)
        {
            return new TutorialDialogViewModel(tutorial, closeCallback);
        }

        public IOkDialogViewModel CreateSendError(Action onClose)
        {
            const string titleToken = "OkDialogue_DefaultErrorTitle";
            const string messageToken = "OkDialogue_SendErrorMessage";
            const string okButtonToken = "OkDialogue_DefaultOkButtton";

            return new OkDialogViewModel(LocalizationManager.Instance.TranslateText(titleToken), LocalizationManager.Instance.TranslateText(messageToken), LocalizationManager.Instance.TranslateText(okButtonToken), onClose);
        }

        public IHardCurrencyShopViewModel CreateHardCurrencyShopViewModel()
        {
            // The provider may have no service available.
            var inAppPurchaseService = mInAppPurchaseServiceProvider.Service;

            // Without an in-app purchase service this returns null instead of a shop, so callers
            // must check the result before showing it.
            return inAppPurchaseService != null ? 
                new HardCurrencyShopViewModel(inAppPurchaseService, mStaticData.PresentationData, mBuyFlowController, mErrorView) : 
                null;
        }

        public IHardCurrencyBalanceViewModel CreateHardCurrencyBalanceViewModel()
        {
            return new HardCurrencyBalanceViewModel(mAccountSystemCommunication, mErrorView);
        }

        public IRotationViewerViewModel CreateRotationViewerViewModel(RotationInformationDto rotationInformationDto, IObservableValue<bool> tutorialFinished, bool firstRotationAfterTutorial)
        {
            // Each rotation viewer gets a new rotation score service and a new content pool built
            // with tutorialFinished. The account hash is read from the communication adapter at
            // call time.
            return new RotationViewerViewModel(rotationInformationDto, mServiceFactory.CreateRotationScoreService(), CreateContentViewModelPool(rotationInformationDto, tutorialFinished), mStaticData, mMetaGameplayCommunicationAdapter.AccountHash, firstRotationAfterTutorial);
        }

        public IBalanceViewModels CreateBalanceViewModels()
        {
            // Pairs the hard-currency balance held by the buy flow controller with the
            // soft-currency balance from account metadata. This needs MetaGameplayInstance to be
            // set.
            return new BalanceViewModels(mBuyFlowController.HardCurrencyBalanceViewModel, MetaGameplayInstance.AccountMetaDataViewModel.SoftCurrencyBalance);
        }

        public INewsWindowViewModel CreateNewsWindowViewModel()
        {
            // The news text path comes from configuration and is loaded through the remote file
            // loader. The account hash goes along with it.
            return new NewsWindowViewModel(mBaseConfiguration.NewsWindowTextFilePath, mRemoteFileLoader, mMetaGameplayCommunicationAdapter.AccountHash);
        }
    }
}
