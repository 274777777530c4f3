/*
 * Drives the client through a two-player mission. StartMission checks the players, sets up chat,
 * works out the current league season and score service, and shows the combat loading screen. When
 * the loading screen reports ready, OnLoadingReady disposes the meta UI and asks the factory to
 * build the mission instance. OnMissionReady stores that instance, hooks its shutdown request and
 * the core-spawn message, and notifies the loading screen. A shutdown request hides the loading
 * screen, disposes the mission, raises OnMissionShutdown and clears Mission. OnServicesInitialized
 * must run before StartMission, because the chat view model and UI context it stores are used
 * afterwards.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using Dalvevio.Core.Compatibility.Promises;
using RENSAREN.Client.Interfaces;
using RENSAREN.Client.Interfaces.Metagameplay;
using RENSAREN.Client.Interfaces.Metagameplay.Friends;
using RENSAREN.Client.Interfaces.Mission;
using RENSAREN.Client.Interfaces.Mission.Player;
using RENSAREN.Client.Interfaces.UserInterface.ViewModels.MetaUI.Content;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using RENSAREN.Client.UserInterface;
using RENSAREN.Core.Compability.Interfaces.Logging;
using RENSAREN.Core.Compability.Logging;
using RENSAREN.Core.Compability.Time;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Leagues;
using RENSAREN.ServerClientCommons.Metagameplay.Leagues;
using RENSAREN.Client.Visualization.Messages;
using RENSAREN.UnityCommons.Interfaces;


namespace RENSAREN.Client.Mission
{
    public class MissionController: Interfaces.Mission.IMissionController, IMissionHost
    {
        public Interfaces.Mission.IMissionInstance Mission { get; private set; }
        
        #region Fields
        
        #region Static

        /// <summary>
        /// Builds the controller with a new LeagueSeasonCalculator; the constructor also subscribes
        /// to the loading screen's player-ready event.
        /// </summary>
        public static Interfaces.Mission.IMissionController Create(
            Interfaces.Mission.IMissionInstanceFactory missionInstanceFactory,
            LoadingScreenManager loadingScreenManager,
            IServiceFactory serviceFactory,
            League currentLeague)
        {
            var missionController = new MissionController(missionInstanceFactory, loadingScreenManager, serviceFactory, new LeagueSeasonCalculator(), currentLeague);

            return missionController;
        }

        #endregion
        #region Members

        private readonly Interfaces.Mission.IMissionInstanceFactory mMissionInstanceFactory;
        private readonly ILoadingScreenManager mLoadingScreenManager;
        private readonly IServiceFactory mServiceFactory;
        private readonly ILeagueSeasonCalculator mLeagueSeasonCalculator;
        private readonly League mCurrentLeague;

        #endregion

        /// <summary>
        /// Backing delegate for OnMissionShutdown; the accessors below are marked Synchronized, so
        /// adding and removing handlers lock on this instance.
        /// </summary>
        private EventHandler mOnMissionShutdownDelegate;

        private IChatViewModel mChatViewModel;
        private IMissionUserInterfaceContext mUserInterfaceContext;

        #endregion
        #region Events

        public event EventHandler OnMissionShutdown
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                mOnMissionShutdownDelegate += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                mOnMissionShutdownDelegate -= value;
            }
        }

        #endregion

        /// <summary>
        /// Stores the chat view model and builds the mission UI context. Both stay null until this
        /// runs, and StartMission and OnLoadingReady dereference or pass them on.
        /// </summary>
        public void OnServicesInitialized(IChatViewModel chatViewModel, IFriendsListController friendsList, IOtherPlayerViewModelFactory otherPlayerViewModelFactory, IAccountSystemCommunication accountSystemCommunication, IAchievementPopupController achievementPopupController)
        {
            mUserInterfaceContext = new MissionUserInterfaceContext(friendsList, otherPlayerViewModelFactory, accountSystemCommunication, achievementPopupController);
            mChatViewModel = chatViewModel;
        }

        public void StartMission(
            Interfaces.Mission.MissionInstanceData missionInstanceData,
            IMetaUserinterfaceController metaUserinterface,
            IClientMasterImageViewModel clientMasterImageViewModel)
        {
            var players = missionInstanceData.PlayerInfos.ToList();

            // Any other count throws before chat or the loading screen is touched. The First
            // lookups below still throw if both players are, or both are not, marked as opponent.
            if (players.Count != 2)
                throw new System.InvalidOperationException("Starting mission with more or less than 2 players!");

            // The name is built from both player IDs in list order: IDs 7 and 9 give
            // UniqueChannelForPlayers7And9ToChatInPeace.
            var channelUniqueIdentifier = string.Format("UniqueChannelForPlayers{0}And{1}ToChatInPeace", players[0].ID, players[1].ID);

            IPromise<IChatChannelViewModel> channelPromise = new Promise<IChatChannelViewModel>();

            // The match channel is joined only when every player has one of these match types;
            // otherwise the promise is never set and the combat chat stays disabled.
            if (players.All(a => a.MatchType == MatchType.FriendlyChallenge || a.MatchType == MatchType.Unranked))
            {
                channelPromise = mChatViewModel.JoinChannel(channelUniqueIdentifier);
            }

            // The meta-gameplay channel is left whether or not a match channel was joined above.
            mChatViewModel.LeaveChannel("MetaGameplay");

            metaUserinterface.AchievementPopupController.Pause();

            // The season is derived from the current league and the global time provider. The
            // score service is scoped to that season and to the league's tiers, and it is handed
            // to the loading screen.
            var currentSeason = mLeagueSeasonCalculator.CurrentSeason(mCurrentLeague, ATimeProvider.Current);
            ISeasonScoreService scoreService = mServiceFactory.CreateScoreServiceForSeason(currentSeason, mCurrentLeague.Tiers);

            mLoadingScreenManager.PrepareCombatLoadingScreen();
            // The loading screen gets the first non-opponent as the own player and the first
            // opponent. Its completion callback captures the mission data, chat promise and meta
            // UI, so OnLoadingReady can build the mission later.
            mLoadingScreenManager.SetPlayers(players.First(p => !p.IsOpponent), players.First(p => p.IsOpponent), clientMasterImageViewModel, () => OnLoadingReady(missionInstanceData, channelPromise, metaUserinterface), scoreService);
            mLoadingScreenManager.ShowCurrentLoadingScreen();
        }

        private void OnLoadingReady(
            Interfaces.Mission.MissionInstanceData missionInstanceData,
            IPromise<IChatChannelViewModel> channelPromise,
            IMetaUserinterfaceController metaUserinterface)
        {
            // The meta UI is disposed before the mission instance is requested. The factory
            // reports back through OnMissionReady, which is where Mission gets set.
            metaUserinterface.Dispose();
            mMissionInstanceFactory.CreateMissionInstance(missionInstanceData, mChatViewModel, channelPromise, OnMissionReady, mUserInterfaceContext);
        }

        private void OnMissionReady(Interfaces.Mission.IMissionInstance missionInstance)
        {
            Mission = missionInstance;
            Mission.OnShutdownRequest += OnMissionShutdownRequest;

            // Registers on the static MissionInstance.Messaging. When core spawn animations start,
            // OnStartCoreSpawn disposes the loading screen.
            MissionInstance.Messaging.Register<StartCoreSpawnAnimations>(OnStartCoreSpawn);

            mLoadingScreenManager.OnMissionReady();
        }

        private void OnStartCoreSpawn(StartCoreSpawnAnimations message)
        {
            mLoadingScreenManager.Dispose();
        }

        #region Event callbacks

        private void OnMissionShutdownRequest(object sender, System.EventArgs args)
        {
            // Disposes the combat loading screen and shows the default one, passing 2, while the
            // mission is torn down.
            mLoadingScreenManager.Dispose();
            mLoadingScreenManager.ShowDefaultLoadingScreen(2);

            ShutdownCurrentMission();
        }

        #endregion

        private void ShutdownCurrentMission()
        {
            // Both the shutdown handler and the static message handler are removed before
            // disposal. Without this, the disposed mission could still call back, and
            // OnStartCoreSpawn would stay registered on the static messaging for later missions.
            Mission.OnShutdownRequest -= OnMissionShutdownRequest;

            MissionInstance.Messaging.Unregister<StartCoreSpawnAnimations>(OnStartCoreSpawn);

            Mission.Dispose();

            // Shutdown handlers run while Mission still refers to the disposed instance; it is set
            // to null only afterwards.
            if (mOnMissionShutdownDelegate != null)
                mOnMissionShutdownDelegate(this, System.EventArgs.Empty);

            Mission = null;
        }

        #region Constructor

        public MissionController(Interfaces.Mission.IMissionInstanceFactory missionInstanceFactory,
                                 ILoadingScreenManager loadingScreenManager,
                                 IServiceFactory serviceFactory,
                                 ILeagueSeasonCalculator leagueSeasonCalculator,
                                 League currentLeague)
        {
            mMissionInstanceFactory = missionInstanceFactory;
            mLoadingScreenManager = loadingScreenManager;
            mServiceFactory = serviceFactory;
            mLeagueSeasonCalculator = leagueSeasonCalculator;
            mCurrentLeague = currentLeague;

            // The subscription is made once per controller and is not removed anywhere in this
            // class.
            mLoadingScreenManager.OnPlayerReady += OnPlayerReady;
        }

        private void OnPlayerReady(object sender, System.EventArgs args)
        {
            // This dereferences Mission, so a player-ready event before OnMissionReady or after
            // shutdown throws NullReferenceException.
            Mission.SendMissionReady();
        }

        #endregion
    }
}
