/*
 * Drives the end-of-mission flow in two calls that must come in order. SetData works out win or
 * loss, the outcome type and the account data of both sides, then applies the mission rewards at
 * once through a reward distributor and a visitor. Show clears the tutorial system, fills the
 * injected state manager with the screen states and starts it. Each screen state gets the state
 * manager's Next as its continue action, so the screens follow in the order they were added. All
 * of them share one lazily built mission end scene.
 */
namespace RENSAREN.Client.UserInterface.MissionEndScreen
{
    using System;
    using System.Collections.Generic;

    using RENSAREN.Client.Interfaces;
    using RENSAREN.Client.Interfaces.APlayLibraries.Containment;
    using RENSAREN.Client.Interfaces.Configuration;
    using RENSAREN.Client.Interfaces.Metagameplay;
    using RENSAREN.Client.Interfaces.Metagameplay.Friends;
    using RENSAREN.Client.Interfaces.Mission.Player;
    using RENSAREN.Client.Interfaces.Tutorial;
    using RENSAREN.Client.Interfaces.UserInterface;
    using RENSAREN.Client.Interfaces.UserInterface.LeagueTierEndScene;
    using RENSAREN.Client.Interfaces.UserInterface.MissionEndScreen;
    using RENSAREN.Client.Interfaces.UserInterface.MissionEndScene;
    using RENSAREN.Client.Interfaces.UserInterface.RewardDialogPanel;
    using RENSAREN.Client.Metagameplay.Progression;
    using RENSAREN.Client.UserInterface.LeagueTierEndScene;
    using RENSAREN.Client.UserInterface.MissionEndScene;
    using RENSAREN.Client.UserInterface.ViewModels.CombatUI;
    using RENSAREN.Client.UserInterface.ViewModels.MetaUI.Progression;
    using RENSAREN.Core.Compability.Interfaces.Timing;
    using RENSAREN.ServerClientCommons.Interfaces.Gameworld.MissionEnd;
    using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Statistics;
    using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;
    using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Leagues;
    using RENSAREN.ServerClientCommons.Metagameplay;
    using RENSAREN.ServerClientCommons.Metagameplay.Leagues;

    using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
    using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.Eventhandling;

    public class MissionEndScreenManager : IMissionEndScreenManager
    {
        private readonly ILogicRoot mLogicRoot;
        private readonly IMatchStatisticsProvider mMatchStatisticsProvider;
        private readonly Func<ulong, bool> mMatchesPlayer;
        private readonly IMetaGameplayCommunicationAdapter mMetaGameplayCommunication;
        private readonly List<ulong> mGeneratedAetherShellIds;
        private readonly IClientPlayerInfoCollection mPlayerInfos;
        private readonly MatchType mMatchType;
        private readonly IMissionRewardProcessorFactory mMissionRewardProcessorFactory;
        private readonly IMetaGameplayInstance mMetaGameplayInstance;
        private readonly IUiConfiguration mUiConfig;
        private readonly IUpdateDispatcher mUpdateDispatcher;
        private readonly IBadgeRewardProvider mBadgeRewardProvider;
        private ILeagueTierEndScene mLeagueTierEndScene;
        private AetherShellScreenState mAetherShellScreenState;
        private MissionEndSceneLogic mMissionEndSceneLogic;
        private IMissionEndScreenStateManager mMissionEndScreenStateManager;
        /// <summary>
        /// These fields are filled by SetData and read while building the screens in Show, so Show
        /// relies on SetData having run first.
        /// </summary>
        private MatchOutcomeType mMatchOutcomeType;
        private IAccountMetagameplayData mAccountMetaGameplayData;
        private ulong mLosingTeamId;
        private ulong mWinningTeamId;
        /// <summary>
        /// Holds whichever of the winning or losing team ids matches the local side, and is passed
        /// on as the player id for reward handling and the reward view model.
        /// </summary>
        private ulong mLocalPlayerId;
        private bool mIsWon;
        private readonly IReactiveTutorialSystem mTutorialSystem;
        private readonly IErrorView mErrorView;
        private readonly IFriendsListController mFriendsList;
        /// <summary>
        /// Nullable; handed unchanged to the start-next-mission state.
        /// </summary>
        private readonly ulong? mTriggerIdForDebriefing;
        private readonly IMissionEndTransitionController mMissionEndTransitionController;
        private readonly IServiceFactory mServiceFactory;
        private readonly ServerClientCommons.Interfaces.Gameworld.StaticGameData.IStaticData mStaticData;
        private readonly IUIContext mUiContext;

        public MissionEndScreenManager(ILogicRoot logicRoot, Func<ulong, bool> matchesPlayer, IMatchStatisticsProvider matchStatisticsProvider, IMetaGameplayCommunicationAdapter metaGameplayCommunication, IClientPlayerInfoCollection playerInfos, ServerClientCommons.Interfaces.Gameworld.StaticGameData.IStaticData staticData, MatchType matchType, IMissionEndScreenStateManager missionEndScreenStateManager, IMissionRewardProcessorFactory missionRewardProcessorFactory, IMetaGameplayInstance metaGameplayInstance, IUpdateDispatcher updateDispatcher, IUiConfiguration uiConfig, IBadgeRewardProvider badgeRewardProvider, IReactiveTutorialSystem tutorialSystem, IErrorView errorView, IFriendsListController friendsList, ulong? triggerIdForDebriefing, IMissionEndTransitionController missionEndTransitionController, IServiceFactory serviceFactory)
        {
            mTutorialSystem = tutorialSystem;
            mErrorView = errorView;
            mFriendsList = friendsList;
            mTriggerIdForDebriefing = triggerIdForDebriefing;
            mMissionEndTransitionController = missionEndTransitionController;
            mServiceFactory = serviceFactory;
            mBadgeRewardProvider = badgeRewardProvider;
            mMetaGameplayInstance = metaGameplayInstance;
            mUiConfig = uiConfig;
            mUpdateDispatcher = updateDispatcher;
            mMissionRewardProcessorFactory = missionRewardProcessorFactory;
            mMissionEndScreenStateManager = missionEndScreenStateManager;
            mMatchType = matchType;
            mPlayerInfos = playerInfos;
            mMetaGameplayCommunication = metaGameplayCommunication;
            mMatchStatisticsProvider = matchStatisticsProvider;
            mMatchesPlayer = matchesPlayer;
            mLogicRoot = logicRoot;
            mGeneratedAetherShellIds = new List<ulong>();
            mStaticData = staticData;
            // One UI context, with its own error view over the logic root and a null input
            // history, is built here and shared by the ranked progression and reward states.
            mUiContext = new UiContext(mUpdateDispatcher, mUiConfig, new ErrorView(mLogicRoot), new NullUserInputHistory());
        }

        /// <summary>
        /// Built on first use and then reused, so every screen state works on the same scene
        /// instance; Dispose only disposes it if it was built.
        /// </summary>
        private IMissionEndScene MissionEndSceneLogic
        {
            get
            {
                return mMissionEndSceneLogic ?? (mMissionEndSceneLogic = new MissionEndSceneLogic(mLogicRoot));
            }
        }

        private ILeagueTierEndScene LeagueTierEndScene
        {
            get
            {
                // Built on first use with a callback that does nothing.
                return mLeagueTierEndScene ?? (mLeagueTierEndScene = new LeagueTierEndSceneLogic(mLogicRoot, l => { }));
            }
        }

        /// <summary>
        /// Disposes the state manager, which disposes what was added to it, and then the scene;
        /// both references are cleared, so a second Dispose does nothing more.
        /// </summary>
        public void Dispose()
        {
            if (mMissionEndScreenStateManager != null)
            {
                mMissionEndScreenStateManager.Dispose();
                mMissionEndScreenStateManager = null;
            }

            if (mMissionEndSceneLogic != null)
            {
                mMissionEndSceneLogic.Dispose();
                mMissionEndSceneLogic = null;
            }
        }

        public void SetData(ulong winningTeamId, ulong losingTeamId, bool wasMatchCompleted)
        {
            mWinningTeamId = winningTeamId;
            mLosingTeamId = losingTeamId;
            // mIsWon must be set before GetAccountMetaData runs, because that method picks the
            // local and opponent entries by it.
            mIsWon = mMatchesPlayer(winningTeamId);

            // The outcome type is fixed here and later picks the reward distributor and feeds the
            // reward and next-mission screens.
            mMatchOutcomeType = GetMatchOutcomeType(mIsWon, wasMatchCompleted);
            IAccountMetagameplayData opponentAccountMetaData;

            GetAccountMetaData(out mAccountMetaGameplayData, out opponentAccountMetaData);

            // On a win the local id is the winning team id and the opponent gets the losing one;
            // on a loss they swap.
            mLocalPlayerId = mIsWon ? winningTeamId : losingTeamId;
            var opponentId = mIsWon ? losingTeamId : winningTeamId;
            // Rewards are applied here, before any screen is shown, so the account data and
            // controllers already hold the new values when Show runs.
            ProcessRewards(mLocalPlayerId, mAccountMetaGameplayData, opponentId, opponentAccountMetaData);
        }

        public void Show()
        {
            // Tutorial cleanup comes first, then the state manager is filled and shown from its
            // current index, which starts at the first added state.
            mTutorialSystem.Cleanup();
            InitializeMissionEndScreenStateManager();
            mMissionEndScreenStateManager.Show();
        }

        /// <summary>
        /// Builds the reward plumbing and adds the screens in display order: ranked progression,
        /// rewards, statistics, then the start-next-mission state.
        /// </summary>
        private void InitializeMissionEndScreenStateManager()
        {
            // A fresh controller and visitor over the same local account data are made here for
            // the reward view model, apart from the pair used in ProcessRewards.
            var metaMissionGameplayController = new MetaMissionGameplayController(
                mMetaGameplayInstance.AccountMetaDataController,
                mMetaGameplayInstance.InventoryController,
                mMetaGameplayInstance.LoadoutController);

            var clientMissionRewardVisitor = new ClientMissionRewardVisitor(
                mAccountMetaGameplayData,
                metaMissionGameplayController);

            var missionBonusController =
                new MissionBonusController(
                    mMetaGameplayInstance.MissionBonusReward,
                    mMetaGameplayCommunication,
                    mMetaGameplayInstance.AccountMetaDataController);

            var achievementFactory = new AchievementFactory(mStaticData.StaticMetagameplayData.Achievements, mStaticData.PresentationData, mMetaGameplayInstance.AchievementServiceAdapter);
            // Registered with the state manager so it is disposed when the state manager is.
            mMissionEndScreenStateManager.Add(achievementFactory);

            var rewardScreenStateViewModel = new RewardScreenStateViewModel(
                mMetaGameplayInstance.AccountMetaDataViewModel,
                mMetaGameplayInstance.ClientMasterImageViewModel,
                mMetaGameplayInstance.DelayedRewardRepository,
                mMatchOutcomeType,
                clientMissionRewardVisitor,
                mBadgeRewardProvider,
                mLocalPlayerId,
                mStaticData.StaticMetagameplayData.CurrentLeague,
                new LeagueTierCalculator(mStaticData.StaticMetagameplayData.CurrentLeague.Tiers),
                missionBonusController,
                mPlayerInfos,
                mMetaGameplayInstance.PlayerLevelDataLookup,
                achievementFactory,
                mServiceFactory,
                new LeagueSeasonCalculator());

            // First screen in the sequence; its continue action moves on to the reward screen.
            mMissionEndScreenStateManager.Add(new RankedProgressionState(
                MissionEndSceneLogic,
                mMissionEndScreenStateManager.Next,
                rewardScreenStateViewModel,
                mIsWon,
                mUiContext));

            // Only ranked matches count as PvP here; the flag goes into the reward state's
            // ranked-match parameter.
            var isPvpMatch = mMatchType == MatchType.Ranked;

            mMissionEndScreenStateManager.Add(new RewardScreenState(
                MissionEndSceneLogic,
                mMissionEndScreenStateManager.Next,
                mMatchStatisticsProvider,
                rewardScreenStateViewModel,
                isPvpMatch,
                mIsWon,
                mUiContext));

            foreach (var generatedAetherShellId in mGeneratedAetherShellIds)
            {
                mAetherShellScreenState.Push(generatedAetherShellId);
            }

            mAetherShellScreenState = new AetherShellScreenState(MissionEndSceneLogic, mMissionEndScreenStateManager.Next);

            // The statistics screen gets the local side's team id, the winning one on a win and
            // the losing one otherwise.
            mMissionEndScreenStateManager.Add(new StatisticsScreenState(
                MissionEndSceneLogic,
                mPlayerInfos,
                mMissionEndScreenStateManager.Next,
                mIsWon,
                mIsWon ? mWinningTeamId : mLosingTeamId,
                mMatchStatisticsProvider,
                mUiConfig,
                mErrorView,
                mFriendsList,
                mMetaGameplayInstance.AccountMetaDataViewModel,
                mMetaGameplayInstance.ClientMasterImageViewModel));

            // Last state; with the state manager in this folder, its Next past the end runs the
            // finished callback.
            mMissionEndScreenStateManager.Add(new StartNextMissionScreenState(
                MissionEndSceneLogic,
                mMissionEndScreenStateManager.Next,
                mMatchOutcomeType,
                mTriggerIdForDebriefing,
                mTutorialSystem,
                mMissionEndTransitionController,
                mMetaGameplayInstance));
        }

        /// <summary>
        /// Applies rewards for the local player: the distributor chosen for this match type and
        /// outcome gets both players' ids and account data and sends client-side rewards through
        /// the visitor, which changes the player's account data in place and informs the
        /// controllers.
        /// </summary>
        private void ProcessRewards(ulong playerId, IAccountMetagameplayData player, ulong opponentId, IAccountMetagameplayData opponent)
        {
            var metaMissionGameplayController = new MetaMissionGameplayController(
                mMetaGameplayInstance.AccountMetaDataController,
                mMetaGameplayInstance.InventoryController,
                mMetaGameplayInstance.LoadoutController);

            var clientMissionRewardVisitor = new ClientMissionRewardVisitor(player, metaMissionGameplayController);
            var missionRewardDistributor = mMissionRewardProcessorFactory.CreateMissionRewardDistributor(mMatchType, mMatchOutcomeType);
            missionRewardDistributor.DistributeRewardsForClient(playerId, player, opponentId, opponent, clientMissionRewardVisitor);
            // Rewards the distributor held back are stored on the shared repository, which the
            // reward view model built in Show also receives.
            mMetaGameplayInstance.DelayedRewardRepository.DelayedRewards = missionRewardDistributor.DelayedRewards;
        }

        /// <summary>
        /// A completed match gives Win or Loss; an unfinished one turns a win into DropoutEnemy and
        /// a loss into DropoutYou, so isWon true with wasMatchCompleted false yields DropoutEnemy.
        /// </summary>
        private static MatchOutcomeType GetMatchOutcomeType(bool isWon, bool wasMatchCompleted)
        {
            MatchOutcomeType matchOutcomeType = isWon ? MatchOutcomeType.Win : MatchOutcomeType.Loss;
            if (!wasMatchCompleted)
                matchOutcomeType = matchOutcomeType == MatchOutcomeType.Win ? MatchOutcomeType.DropoutEnemy : MatchOutcomeType.DropoutYou;

            return matchOutcomeType;
        }

        /// <summary>
        /// Looks up the winner and loser player ids from the match statistics, not the team ids
        /// given to SetData, swaps them by mIsWon, and reads each side's account data from the
        /// player info collection.
        /// </summary>
        private void GetAccountMetaData(out IAccountMetagameplayData playerAccountMetaData, out IAccountMetagameplayData opponentAccountMetaData)
        {
            var winnerPlayerId = mMatchStatisticsProvider.GetWinnerPlayerId();
            var loserPlayerId = mMatchStatisticsProvider.GetLoserPlayerId();
            var playerMetaDataId = mIsWon ? winnerPlayerId : loserPlayerId;
            var opponentMetaDataId = mIsWon ? loserPlayerId : winnerPlayerId;
            playerAccountMetaData = mPlayerInfos[playerMetaDataId].AccountMetagameplayData;
            opponentAccountMetaData = mPlayerInfos[opponentMetaDataId].AccountMetagameplayData;
        }
    }
}
