/*
 * Runs multiplayer over Steam: Steamworks lobby callbacks registered at initialization become
 * state changes and events on the base manager, and a SteamConnectionManager carries peer traffic.
 * A host builds the connection manager, asks Steam for a private two-member lobby, names it in
 * OnLobbyCreated and goes in-lobby in OnLobbyEnter. A joiner reaches a lobby through a lobby list,
 * an invitation callback or a command-line argument, calls JoinLobby, and in OnLobbyEnter gets a
 * client connection manager aimed at the lobby owner. In matchmaking the host makes its lobby
 * public and waits for someone to enter, while a non-host keeps requesting lobby lists and joins
 * the first result. DoUpdate drives heartbeats, list polling and the connection manager; the
 * constructor registers with the update dispatcher and Dispose unregisters.
 */
using System;
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.Multiplayer.Steam;
using Dalvevio.Platform;
using RENSAREN.Core.Compatibility.Logging;
using RENSAREN.Core.Compatibility.Time;
using RENSAREN.Core.Compatibility.Timing;
using Steamworks;

namespace Dalvevio.Multiplayer
{
    public class MultiplayerManager: AMultiplayerManager
    {
        /// <summary>
        /// Maximum member count passed to CreateLobby; with two, the first member to enter during
        /// matchmaking fills the lobby.
        /// </summary>
        private const int LOBBY_MEMBER_COUNT = 2;
        /// <summary>
        /// Lobby data key that DoStartGame sets to "1" when the game begins.
        /// </summary>
        private const string GAME_STATE_DATA_NAME = "game_state";
        /// <summary>
        /// Seconds without a SendToAll broadcast before the host sends a heartbeat; DoUpdate adds
        /// to mLastSendTime and compares it with this value.
        /// </summary>
        private const float HEARTBEAT_INTERVAL = 30f;
        /// <summary>
        /// Shared by every SteamConnectionManager this class creates; MaxPackageSize is also what
        /// SupportedPackageSize reports.
        /// </summary>
        private readonly ConnectionConfiguration mConfiguration = new ConnectionConfiguration()
        {
            GamePort = 43210,
            MaxPackageSize = 1000000,
            UsePlatformSpecificProtocols = false
        };

        private readonly IUpdateDispatcher mUpdateDispatcher;
        private readonly Dalvevio.Platform.Platform mPlatform;

        private SteamConnectionManager mConnectionManager;
        private Dalvevio.Platform.SteamUser mLocalUser;

        /// <summary>
        /// Kept in fields so the Steamworks.NET callback registrations stay alive for the manager's
        /// lifetime; all seven are created in DoInitialize.
        /// </summary>
        private Callback<LobbyChatUpdate_t> mLobbyChatUpdate;
        private Callback<LobbyChatMsg_t> mLobbyChatMsg;
        private Callback<LobbyCreated_t> mLobbyCreated;
        private Callback<LobbyDataUpdate_t> mLobbyDataUpdate;
        private Callback<LobbyEnter_t> mLobbyEnter;
        private Callback<GameLobbyJoinRequested_t> mLobbyJoinRequested;
        private Callback<LobbyMatchList_t> mLobbyMatchList;

        private SteamLobby mCurrentLobby;

        /// <summary>
        /// Seconds since the last broadcast, summed from FixedDeltaTime and set back to zero by
        /// DoSendToAll and by each heartbeat.
        /// </summary>
        private float mLastSendTime;

        /// <summary>
        /// Keeps at most one Steam lobby list request in flight; RequestLobbyList sets it, and
        /// OnLobbyMatchList and Dispose clear it.
        /// </summary>
        private bool mRequestLobbyListPending;

        private MultiplayerUser mMultiplayerUser;

        public override bool HasChat => false;

        public override AConnectionManager ConnectionManager
        {
            get => mConnectionManager;
            // The cast throws InvalidCastException for any manager that is not a
            // SteamConnectionManager.
            protected set => mConnectionManager = (SteamConnectionManager) value;
        }

        public override Lobby CurrentLobby
        {
            get => mCurrentLobby;
            // Uses as, so a lobby that is not a SteamLobby leaves the field null.
            protected set => mCurrentLobby = value as SteamLobby;
        }

        public override MultiplayerUser MultiplayerUser => mMultiplayerUser;

        public override int SupportedPackageSize => mConfiguration.MaxPackageSize;

        /// <summary>
        /// The platform is cast with as; anything other than Dalvevio.Platform.Platform leaves
        /// mPlatform null, and DoInitialize then fails with NullReferenceException.
        /// </summary>
        public MultiplayerManager(IPlatform platform, IUpdateDispatcher updateDispatcher)
        {
            CurrentState = MultiplayerState.Uninitialized;
            mUpdateDispatcher = updateDispatcher;
            mPlatform = platform as Dalvevio.Platform.Platform;
            mUpdateDispatcher.Register(this);
        }

        /// <summary>
        /// Consecutive qualifying calls counted by ShouldNotifyPlusFeature.
        /// </summary>
        int mNotifierCount = 0;
        private float nextPlusUpdateTime = 0;
        public float plusUpdatePeriod = 0.5f;

        /// <summary>
        /// Returns false and registers nothing when Steam is not initialized; on success it creates
        /// the local user, the callbacks and the heartbeat handler before marking itself
        /// initialized.
        /// </summary>
        protected override bool DoInitialize()
        {
            if (!mPlatform.SteamManager.Initialized)
            {
                Logger.Default.Warning($"[{nameof(MultiplayerManager)}] Steam platform not initialized");
                return false;
            }
            mLocalUser = new Dalvevio.Platform.SteamUser(Steamworks.SteamUser.GetSteamID());
            mMultiplayerUser = SteamMultiplayerUser.CreateFromSteamId(mLocalUser.SteamId, false);

            mLobbyCreated = Callback<LobbyCreated_t>.Create(OnLobbyCreated);
            mLobbyMatchList = Callback<LobbyMatchList_t>.Create(OnLobbyMatchList);
            mLobbyJoinRequested = Callback<GameLobbyJoinRequested_t>.Create(OnLobbyJoinRequested);
            mLobbyEnter = Callback<LobbyEnter_t>.Create(OnLobbyEnter);
            mLobbyDataUpdate = Callback<LobbyDataUpdate_t>.Create(OnLobbyDataUpdate);
            mLobbyChatUpdate = Callback<LobbyChatUpdate_t>.Create(OnLobbyChatUpdate);
            mLobbyChatMsg = Callback<LobbyChatMsg_t>.Create(OnLobbyChatMsg);

            RegisterHandler(MultiplayerMsgType.HEARTBEAT, OnHeartbeat);
            // Initialization is marked before the command line is scanned, so any invitation
            // request below is raised on an already initialized manager.
            SetInitialized (true);

            // check start with arguments keys
            string[] args = System.Environment.GetCommandLineArgs();
            // Each "+connect_lobby" followed by another argument raises an invitation; for
            // example, "+connect_lobby 1234" targets lobby 1234. The next argument must parse as
            // an unsigned 64-bit number, or UInt64.Parse throws.
            for (int i = 0; i < args.Length; ++i)
            {
                if (args [i] == "+connect_lobby" && i + 1 < args.Length)
                {
                    string lobbyIdStr = args [i + 1];
                    Logger.Default.Info($"[{nameof(MultiplayerManager)}] Invitation request to lobby {lobbyIdStr} detetected.");
                    var lobbyId = new CSteamID(UInt64.Parse(lobbyIdStr));
                    var lobbyOwner = SteamMatchmaking.GetLobbyOwner(lobbyId);
                    MultiplayerRequest = new MultiplayerRequest()
                    {
                        Type = MultiplayerRequest.RequestType.Invitation,
                        Lobby = new SteamLobby("inviting lobby", SteamMultiplayerUser.GetId(lobbyOwner), lobbyId)
                    };
                    FireMultiplayerRequested();
                }
            }

            return true;
        }

        /// <summary>
        /// Leaves the current lobby with Steam if there is one, stops update ticks and clears the
        /// pending list request before the base class disposes.
        /// </summary>
        public override void Dispose()
        {
            if (mCurrentLobby != null)
            {
                SteamMatchmaking.LeaveLobby(mCurrentLobby.LobbyId);
            }
            mUpdateDispatcher.Unregister (this);
            mRequestLobbyListPending = false;
            UnregisterHandler(MultiplayerMsgType.HEARTBEAT);
            base.Dispose();
        }

        /// <summary>
        /// Host path: the connection manager is built as host before the lobby exists, and
        /// CreateLobby answers later through OnLobbyCreated. The lobby starts private, so it is not
        /// listed until DoStartMatchmaking makes it public.
        /// </summary>
        protected override void DoCreateLobby()
        {
            mConnectionManager = new SteamConnectionManager(mConfiguration, this.MultiplayerUser.Id,
                OnMultiplayerMessage, OnConnectionAdded, OnConnectionRemoved);
            mConnectionManager.InitHost();
            SteamMatchmaking.CreateLobby(ELobbyType.k_ELobbyTypePrivate, LOBBY_MEMBER_COUNT);
        }

        protected override void DoLeaveLobby()
        {
            // Dereferences mCurrentLobby, so a lobby must be current.
            SteamMatchmaking.LeaveLobby(mCurrentLobby.LobbyId);
            SetLeaveLobby();
        }

        /// <summary>
        /// Lists only immediate friends; every entry is built with the ready flag false.
        /// </summary>
        public override List<MultiplayerUser> GetFriendList()
        {
            List<MultiplayerUser> friendList = new List<MultiplayerUser>();
            EFriendFlags flags = EFriendFlags.k_EFriendFlagImmediate;
            int friendCount = SteamFriends.GetFriendCount(flags);
            for (int i = 0; i < friendCount; i++)
            {
                CSteamID friendSteamID = SteamFriends.GetFriendByIndex(i, flags);
                String name = SteamFriends.GetFriendPersonaName(friendSteamID);
                friendList.Add(SteamMultiplayerUser.CreateFromSteamId(friendSteamID, false));
            }
            return friendList;
        }

        /// <summary>
        /// invitationText is not used; the Steam overlay invite dialog opens for the current lobby,
        /// which must exist.
        /// </summary>
        public override void InviteFriends(string invitationText)
        {
            SteamFriends.ActivateGameOverlayInviteDialog(mCurrentLobby.LobbyId);
        }

        public override void InvitePlayTogetherInvitees(string invitationText)
        {

        }

        /// <summary>
        /// id must be the decimal text of a 64-bit Steam ID; other text makes Convert.ToUInt64
        /// throw FormatException or OverflowException.
        /// </summary>
        public override MultiplayerUser GetMultiplayerUserFromId(string id)
        {
            ulong steamId = Convert.ToUInt64(id);
            return SteamMultiplayerUser.CreateFromSteamId(new CSteamID(steamId), false);
        }

        public override void InviteUser(MultiplayerUser multiplayerUser, string invitationText)
        {
            SteamMultiplayerUser user = (SteamMultiplayerUser) multiplayerUser;
            SteamMatchmaking.InviteUserToLobby(mCurrentLobby.LobbyId, user.SteamId);
        }

        /// <summary>
        /// Works synchronously and returns an already resolved promise. Only the exact Online
        /// persona state counts as online, so Away or Busy friends report IsOnline false.
        /// </summary>
        public override IPromise<Nothing> UpdateUserInfo(MultiplayerUser multiplayerUser)
        {
            SteamMultiplayerUser steamUser = (SteamMultiplayerUser) multiplayerUser;
            var promise = new Promise<Dalvevio.Core.Compatibility.Promises.Nothing>();
            multiplayerUser.IsFriend = SteamFriends.HasFriend(steamUser.SteamId, EFriendFlags.k_EFriendFlagImmediate);
            multiplayerUser.IsOnline = SteamFriends.GetFriendPersonaState(steamUser.SteamId) == EPersonaState.k_EPersonaStateOnline;
            return promise.Set(new Dalvevio.Core.Compatibility.Promises.Nothing());
        }

        /// <summary>
        /// Broadcasts a lobby chat message with id KICK_OUT_MSG and the target's 64-bit Steam ID.
        /// Every member receives it in OnLobbyChatMsg, which acts only when the sender is the lobby
        /// owner and the ID is the local user's.
        /// </summary>
        public override void KickUser(MultiplayerUser user)
        {
            var steamUser = user as SteamMultiplayerUser;
            byte[] msg = LobbyChatMessage.WriteMessage(LobbyChatMessage.KICK_OUT_MSG, steamUser.SteamId.m_SteamID);
            SteamMatchmaking.SendLobbyChatMsg(mCurrentLobby.LobbyId, msg, msg.Length);
        }

        public override void MuteUser(MultiplayerUser user, bool mute)
        {
            throw new NotSupportedException();
        }

        public override void SetUserReady(bool value)
        {
            (CurrentLobby as SteamLobby).SetUserReady(value);
        }

        public override void ShowProfile(MultiplayerUser user)
        {
            SteamMultiplayerUser steamUser = user as SteamMultiplayerUser;
            // The "steamid" dialog opens that user's profile in the Steam overlay.
            SteamFriends.ActivateGameOverlayToUser("steamid", steamUser.SteamId);
        }

        protected override void DoFindLobby()
        {
            RequestLobbyList();
        }

        /// <summary>
        /// A host makes its lobby public and waits for OnLobbyChatUpdate to report an entrant. A
        /// non-host requests a lobby list, and DoUpdate keeps requesting lists while the state
        /// stays Matchmaking.
        /// </summary>
        protected override void DoStartMatchmaking()
        {
            CurrentState = MultiplayerState.Matchmaking;
            if (IsHost)
            {
                if(!SteamMatchmaking.SetLobbyType(mCurrentLobby.LobbyId, ELobbyType.k_ELobbyTypePublic))
                {
                    Logger.Default.Error($"[{nameof(MultiplayerManager)}] SetLobbyType to public failed");
                }
            }
            else
            {
                RequestLobbyList();
            }
        }

        /// <summary>
        /// State goes back to InLobby when a lobby exists, otherwise to Initialized. A host turns
        /// its lobby private again, and listeners get a Canceled result either way.
        /// </summary>
        protected override void DoStopMatchmaking()
        {
            CurrentState = CurrentLobby != null ? MultiplayerState.InLobby : MultiplayerState.Initialized;
            if (IsHost)
            {
                if(!SteamMatchmaking.SetLobbyType(mCurrentLobby.LobbyId, ELobbyType.k_ELobbyTypePrivate))
                {
                    Logger.Default.Error($"[{nameof(MultiplayerManager)}] SetLobbyType to public failed");
                }
            }
            OnMatchmakingCompleted(MatchmakingResult.Canceled);
        }

        protected override void LeaveState(MultiplayerState state)
        {

        }

        protected override void EnterState(MultiplayerState state)
        {

        }

        /// <summary>
        /// Returns at once; the outcome arrives in OnLobbyEnter. The argument must be a SteamLobby,
        /// or the cast yields null.
        /// </summary>
        protected override void DoJoinLobby(Lobby lobby)
        {
            SteamMatchmaking.JoinLobby((lobby as SteamLobby).LobbyId);
        }

        /// <summary>
        /// The game-state flag is set and the lobby is closed to further joins before the start
        /// message goes out.
        /// </summary>
        protected override void DoStartGame()
        {
            SteamMatchmaking.SetLobbyData(mCurrentLobby.LobbyId, GAME_STATE_DATA_NAME, "1");
            SteamMatchmaking.SetLobbyJoinable(mCurrentLobby.LobbyId, false);
            SendInitiateGame();
        }

        protected override void DoLeaveGame()
        {
            SetLeaveGame();
        }

        /// <summary>
        /// Resets the heartbeat timer even when no connection manager exists, so heartbeats follow
        /// only after 30 seconds without broadcasts.
        /// </summary>
        protected override void DoSendToAll(MultiplayerMessage msg)
        {
            mConnectionManager?.SendToAll(msg);
            mLastSendTime = 0f;
        }

        /// <summary>
        /// Sending to the host does not reset mLastSendTime, so it does not delay heartbeats.
        /// </summary>
        protected override void DoSendToHost(MultiplayerMessage msg)
        {
            mConnectionManager?.SendToHost(msg);
        }

        /// <summary>
        /// Returns true once for every four consecutive qualifying calls. Calls one to three raise
        /// the count to 3 and return false; call four sees 3 &gt; 2, resets the count and returns
        /// true. Any call that does not qualify sets the count back to 0.
        /// </summary>
        private bool ShouldNotifyPlusFeature()
        {
            bool shouldNotify = CurrentState == MultiplayerState.InGame &&
                NumberOfPlayers > 1 && !mPlatform.Application.IsLoading && IsGamePlayActive;

            if (shouldNotify && mNotifierCount > 2)
            {
                mNotifierCount = 0;
                return true;
            }
            else if (!shouldNotify)
            {
                mNotifierCount = 0;
            }
            else
            {
                mNotifierCount++;
            }

            return false;
        }

        protected override void DoUpdate(IDeltaTime deltaTime)
        {
            mLastSendTime += deltaTime.FixedDeltaTime;
            // Only the host sends heartbeats, and only after more than 30 seconds without a
            // broadcast.
            if (IsHost && mLastSendTime > HEARTBEAT_INTERVAL)
            {
                SendToAll(MultiplayerMsgType.HEARTBEAT);
                mLastSendTime = 0f;
            }

            // update lobby list
            if (CurrentState == MultiplayerState.Matchmaking && !IsHost && !mRequestLobbyListPending)
            {
                RequestLobbyList();
            }

            mConnectionManager?.Update();

            NetworkTransmitter?.Update();
        }

        /// <summary>
        /// When the state has moved on from InitiatingLobby, the result is dropped: the lobby is
        /// not named and the connection manager is not torn down. On success the lobby is only
        /// named here; entering it is handled by OnLobbyEnter.
        /// </summary>
        private void OnLobbyCreated(LobbyCreated_t callback)
        {
            if (CurrentState != MultiplayerState.InitiatingLobby)
            {
                Logger.Default.Info($"[{nameof(MultiplayerManager)}] Create lobby wrong state {CurrentState}, expected InitiatingLobby");
                return;
            }

            if (callback.m_eResult == EResult.k_EResultOK)
            {
                CSteamID lobbyId = new CSteamID(callback.m_ulSteamIDLobby);
                string lobbyName = SteamFriends.GetPersonaName() + "'s game";
                SteamMatchmaking.SetLobbyData(lobbyId, "name", lobbyName);
                Logger.Default.Info($"[{nameof(MultiplayerManager)}] Lobby created. Name: " 
                    + lobbyName + ", LobbyId: " + callback.m_ulSteamIDLobby);
            }
            else
            {
                Logger.Default.Error($"[{nameof(MultiplayerManager)}] Creating lobby failed with code: " + callback.m_eResult);
                // Drops the host connection manager so that a later OnLobbyEnter would build a
                // fresh client one.
                mConnectionManager.Dispose();
                mConnectionManager = null;
                SetInLobbyFailed(PlatformError.UnableToCreateLobby);
            }
        }

        private void RequestLobbyList()
        {
            if(!mRequestLobbyListPending)
            {
                Logger.Debug.Info($"[{nameof(MultiplayerManager)}] RequestLobbyList");
                mRequestLobbyListPending = true;
                SteamMatchmaking.RequestLobbyList();
            }
        }

        /// <summary>
        /// The pending flag is cleared first so polling can resume. In matchmaking the first result
        /// is joined and the state switches to InitiatingLobbyMatchmaking, which stops polling and
        /// is one of the states OnLobbyEnter accepts. An empty list leaves the state unchanged, so
        /// DoUpdate asks again. Outside matchmaking the list goes to listeners.
        /// </summary>
        private void OnLobbyMatchList(LobbyMatchList_t callback)
        {
            Logger.Debug.Info($"[{nameof(MultiplayerManager)}] OnLobbyMatchList: {callback.m_nLobbiesMatching}");
            mRequestLobbyListPending = false;
            var lobbies = new List<Lobby>();
            for (int i = 0; i < callback.m_nLobbiesMatching; ++i)
            {
                CSteamID lobbyId = SteamMatchmaking.GetLobbyByIndex(i);
                string lobbyName = SteamMatchmaking.GetLobbyData(lobbyId, "name");
                CSteamID lobbyOwner = SteamMatchmaking.GetLobbyOwner(lobbyId);

                lobbies.Add(new SteamLobby(lobbyName, SteamMultiplayerUser.GetId(lobbyOwner), lobbyId));
            }

            if (CurrentState == MultiplayerState.Matchmaking)
            {
                if (lobbies.Count > 0)
                {
                    CurrentState = MultiplayerState.InitiatingLobbyMatchmaking;
                    DoJoinLobby(lobbies[0]);
                }
            }
            else
            {
                OnLobbyListReceived(lobbies);
            }
        }

        /// <summary>
        /// Raised by Steam when the user accepts a lobby invitation through Steam. The lobby's
        /// owner is recorded as the inviting friend, not looked up.
        /// </summary>
        private void OnLobbyJoinRequested(GameLobbyJoinRequested_t callback)
        {
            CSteamID friend = callback.m_steamIDFriend;
            CSteamID lobbyId = callback.m_steamIDLobby;
            string friendName = SteamFriends.GetFriendPersonaName(friend);
            string lobbyName = SteamMatchmaking.GetLobbyData(lobbyId, "name");
            Logger.Default.Info($"[{nameof(MultiplayerManager)}] LobbyJoinRequested from " + friendName + " to" + lobbyName);
            MultiplayerRequest = new MultiplayerRequest()
            {
                Type = MultiplayerRequest.RequestType.Invitation,
                Lobby = new SteamLobby(lobbyName, SteamMultiplayerUser.GetId(friend), lobbyId)
            };

            FireMultiplayerRequested();
        }

        /// <summary>
        /// Only InitiatingLobby or InitiatingLobbyMatchmaking accepts an entry; in any other state
        /// the callback is logged and ignored.
        /// </summary>
        private void OnLobbyEnter(LobbyEnter_t callback)
        {
            if(CurrentState != MultiplayerState.InitiatingLobby &&
                CurrentState != MultiplayerState.InitiatingLobbyMatchmaking)
            {
                Logger.Default.Info($"[{nameof(MultiplayerManager)}] Enter lobby wrong state {CurrentState}, expected InitiatingLobby or InitiatingLobbyMatchmaking");
                return;
            }

            // The response arrives as a uint, so it is compared with the success value cast to
            // uint.
            if(callback.m_EChatRoomEnterResponse != (uint) EChatRoomEnterResponse.k_EChatRoomEnterResponseSuccess)
            {
                Logger.Default.Info($"[{nameof(MultiplayerManager)}] Enter lobby failed because of: " + (EChatRoomEnterResponse)callback.m_EChatRoomEnterResponse);
                SetInLobbyFailed(PlatformError.UnableToJoinLobby);
                return;
            }

            CSteamID lobbyId = new CSteamID(callback.m_ulSteamIDLobby);
            string lobbyName = SteamMatchmaking.GetLobbyData(lobbyId, "name");
            Logger.Default.Info($"[{nameof(MultiplayerManager)}] Enter lobby {lobbyName}");
            CSteamID lobbyOwnerId = SteamMatchmaking.GetLobbyOwner(lobbyId);

            // A host already holds the connection manager from DoCreateLobby, so only joiners
            // reach this branch, and they connect to the owner's 64-bit Steam ID.
            if (mConnectionManager == null)
            {
                mConnectionManager = new SteamConnectionManager(mConfiguration, this.MultiplayerUser.Id,
                    OnMultiplayerMessage, OnConnectionAdded, OnConnectionRemoved);

                mConnectionManager.InitClient(lobbyOwnerId.m_SteamID);
            }
            SteamLobby lobby = new SteamLobby(lobbyName, SteamMultiplayerUser.GetId(lobbyOwnerId), lobbyId);
            // The local ready flag is cleared on every lobby entry.
            MultiplayerUser.IsReady = false;

            // Both branches enter the lobby; only a matchmaking join also reports Success.
            if (CurrentState == MultiplayerState.InitiatingLobbyMatchmaking)
            {
                SetInLobby(lobby);
                OnMatchmakingCompleted(MatchmakingResult.Success);
            }
            else
            {
                SetInLobby(lobby);
            }
        }

        /// <summary>
        /// Data updates for any lobby other than the current one are ignored.
        /// </summary>
        private void OnLobbyDataUpdate(LobbyDataUpdate_t callback)
        {
            if (CurrentLobby == null || mCurrentLobby.LobbyId.m_SteamID != callback.m_ulSteamIDLobby)
            {
                Logger.Default.Info($"[{nameof(MultiplayerManager)}] OnLobbyDataUpdate received but CurrentLobby is null or has different steamid");
                return;
            }

            Logger.Default.Info($"[{nameof(MultiplayerManager)}] lobby data updated");
            FireLobbyDataChanged();
        }

        private void OnLobbyChatUpdate(LobbyChatUpdate_t callback)
        {
            if (CurrentLobby == null || mCurrentLobby.LobbyId.m_SteamID != callback.m_ulSteamIDLobby)
            {
                Logger.Default.Info($"[{nameof(MultiplayerManager)}] OnLobbyChatUpdate received but CurrentLobby is null or has different steamid");
                return;
            }
            // The member state change is a bit field, so Entered and Left are tested separately
            // and one callback can trigger both.
            if ((callback.m_rgfChatMemberStateChange & (uint)EChatMemberStateChange.k_EChatMemberStateChangeEntered) != 0)
            {
                SteamMultiplayerUser newMember = SteamMultiplayerUser.CreateFromSteamId(new CSteamID(callback.m_ulSteamIDUserChanged), false);
                Logger.Default.Info($"[{nameof(MultiplayerManager)}] {newMember} has entered lobby");
                FireLobbyMemberChanged();
                // if is host and lobby is full disable invites
                if (CurrentState == MultiplayerState.Matchmaking && IsHost)
                {
                    // stop matchmaking
                    if(!SteamMatchmaking.SetLobbyType(mCurrentLobby.LobbyId, ELobbyType.k_ELobbyTypePrivate))
                    {
                        Logger.Default.Error($"[{nameof(MultiplayerManager)}] SetLobbyType to public failed");
                    }
                    CurrentState = MultiplayerState.InLobby;
                    OnMatchmakingCompleted(MatchmakingResult.Success);
                }
            }
            if ((callback.m_rgfChatMemberStateChange & (uint)EChatMemberStateChange.k_EChatMemberStateChangeLeft) != 0)
            {
                SteamMultiplayerUser leftUser = SteamMultiplayerUser.CreateFromSteamId(new CSteamID(callback.m_ulSteamIDUserChanged), false);
                Logger.Default.Info($"[{nameof(MultiplayerManager)}] {leftUser} has left lobby");
                // The peer connection for the departing member is closed, if one exists, before
                // listeners hear of the change.
                Connection connection = mConnectionManager.GetConnection(leftUser.Id);
                if (connection != null)
                {
                    mConnectionManager.Disconnect(connection);
                }
                FireLobbyMemberChanged();
            }
        }

        private void OnLobbyChatMsg(LobbyChatMsg_t msg)
        {
            // Entries are read into a 1024-byte buffer; anything shorter than the four-byte id, or
            // reported longer than the buffer, is dropped.
            byte[] data = new byte[1024];
            CSteamID user;
            EChatEntryType type;
            int length = SteamMatchmaking.GetLobbyChatEntry(mCurrentLobby.LobbyId, (int)msg.m_iChatID,out user, data, data.Length, out type);
            if (length < 4 || length > data.Length)
            {
                return;
            }
            int msgId = LobbyChatMessage.ReadMessageId(data);

            if (msgId == LobbyChatMessage.KICK_OUT_MSG)
            {
                // The owner is looked up when the message arrives, so only a kick from the current
                // owner counts.
                CSteamID lobbyOwner = SteamMatchmaking.GetLobbyOwner(mCurrentLobby.LobbyId);
                if (user.m_SteamID != lobbyOwner.m_SteamID)
                {
                    Logger.Default.Info($"[{nameof(MultiplayerManager)}] Kickout msg from non-owner {user} ignored");
                    return;
                }
                // The body after the id is the kicked member's 64-bit Steam ID; other members
                // ignore messages that name someone else.
                ulong kickedUserId = LobbyChatMessage.ReadMessage<ulong>(data, length);
                if (mLocalUser.SteamId.m_SteamID == kickedUserId)
                {
                    Logger.Default.Info($"[{nameof(MultiplayerManager)}] Kickout msg received. It's better to leave now....");
                    // The manager resets before the kicked-out event fires, so listeners see it
                    // already out of the lobby.
                    Reset(nameof(MultiplayerManager) + "." + nameof(OnLobbyChatMsg));
                    FireKickedOut();
                }
            }
        }

        private void OnMultiplayerMessage(MultiplayerMessage msg)
        {
            FireMessage(msg);
        }

        private void OnConnectionAdded(Connection connection)
        {
        }

        /// <summary>
        /// Reports the disconnect under the user id stored on the removed connection.
        /// </summary>
        private void OnConnectionRemoved(Connection connection)
        {
            FirePlayerDisconnected(connection.MultiplayerUserId);
        }

        private void OnHeartbeat(MultiplayerMessage msg)
        {
            Logger.Debug.Info($"[{nameof(MultiplayerManager)}] Heartbeat received");
        }

        /// <summary>
        /// Joins every lobby data pair as "key: value, ", with a trailing separator, reading keys
        /// and values of up to 1024 characters.
        /// </summary>
        private string DebugLobbyData(CSteamID lobbyId)
        {
            string data = "";
            int dataCount = SteamMatchmaking.GetLobbyDataCount(lobbyId);
            for (int i = 0; i < dataCount; ++i)
            {
                string key;
                string value;
                SteamMatchmaking.GetLobbyDataByIndex(lobbyId, i, out key, 1024, out value, 1024);
                data += $"{key}: {value}, ";
            }
            return data;
        }

        /// <summary>
        /// Raises an invitation request with the nil lobby ID and the local user as owner, without
        /// calling Steam.
        /// </summary>
        public override void FakeInvitation()
        {
            MultiplayerRequest = new MultiplayerRequest()
            {
                Type = MultiplayerRequest.RequestType.Invitation,
                Lobby = new SteamLobby("inviting lobby", mMultiplayerUser.Id, CSteamID.Nil)
            };

            FireMultiplayerRequested();
        }
    }
}
