/*
 * Backs the multiplayer lobby panel by mirroring the multiplayer manager's lobby into observable
 * values that the UI binds to. The constructor subscribes to the manager's lobby, connection and
 * game events and registers a message handler, and Dispose removes all of them. Lobby data entries
 * carry the lobby's shared state. The host writes the mercenary ids, the player id for each
 * mercenary and the savegame brief, and non-hosts read them back in OnLobbyDataChanged. A non-host
 * changes a mercenary's owner by sending a PlayerAssignment to the host, which applies it in
 * OnAssignPlayer and republishes the ids. InitNewGame and InitLoadGame dereference the current
 * lobby, so OnLobbyEntered must have run first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.Multiplayer;
using Dalvevio.Platform;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.StaticGameData;
using Dalvevio.Unity;
using Dalvevio.Unity.NGUI.DataBinding;
using ProtoBuf;
using RENSAREN.Client.Configuration;
using RENSAREN.Client.Savegames;
using RENSAREN.Core.Compatibility.Gameplay.Dialogs.LocalizationManagment;
using RENSAREN.Core.Compatibility.Logging;

namespace RENSAREN.Client.UserInterface.ViewModels.SystemUI
{
    public class MultiplayerLobbyPanelViewModel : IMultiplayerLobbyPanelViewModel, IMultiplayerLobbyViewModel, IDisposable
    {
        /// <summary>
        /// Lobby data keys. The same names are used for writing on the host and reading on clients,
        /// so both sides must agree on them.
        /// </summary>
        private const string PLAYER_IDS = "PLAYER_IDS";
        private const string MERCENARIES = "MERCENARIES";
        private const string SAVEGAME_BRIEF = "SAVEGAME_BRIEF";
        /// <summary>
        /// Serves as both the minimum number of player slots shown and the minimum member count
        /// needed before the host can start.
        /// </summary>
        private const int MEMBER_COUNT = 2;

        private readonly int mMinMemberCount;
        private readonly IMultiplayerManager mMultiplayerManager;
        private readonly IStaticData mStaticData;

        public IObservableValue<SavegameBrief> SavegameBrief => mSavegameBrief;
        public IObservableValue<Lobby> Lobby => mLobby;
        /// <summary>
        /// Starts as GameStopped and is moved only by the manager's GameInitiated, GameStarted and
        /// GameStop events.
        /// </summary>
        public IObservableVariable<GameState> GameState { get; } = new ObservableVariable<GameState>(UserInterface.ViewModels.SystemUI.GameState.GameStopped);
        public IObservableAction<PlatformError> OnConnectionError { get; } = new ObservableAction<PlatformError>();
        public IObservableAction<Lobby> OnLobbyUpdate { get; } = new ObservableAction<Lobby>();
        public IObservableValue<int> MemberCount => mMemberCount;
        /// <summary>
        /// One entry per lobby slot, never fewer than MEMBER_COUNT, kept in lobby member order by
        /// SyncPlayerGroups.
        /// </summary>
        public IObservableCollection<IPlayerGroupViewModel> PlayerGroups { get; } = new ObservableCollection<IPlayerGroupViewModel>(new List<IPlayerGroupViewModel>());
        /// <summary>
        /// One entry per mercenary. Entry i lines up with index i of the Mercenaries and PlayerIds
        /// arrays and with a PlayerAssignment's PlayerIndex.
        /// </summary>
        public IObservableCollection<IMercAssignmentGroupViewModel> MercAssignments { get; } = new ObservableCollection<IMercAssignmentGroupViewModel>(new List<IMercAssignmentGroupViewModel>());
        public IObservableValue<int> Difficulty => mDifficulty;
        public IObservableValue<MultiplayerUser> AutoInviteUser => mAutoInviteUser;

        private readonly IObservableVariable<SavegameBrief> mSavegameBrief = new ObservableVariable<SavegameBrief>();
        private readonly IObservableVariable<Lobby> mLobby = new ObservableVariable<Lobby>();
        /// <summary>
        /// Used as the modulus for default player ids in SyncMercAssignment and as the slot count
        /// in SetPlayerIds, so it must be non-zero before either runs.
        /// </summary>
        private readonly IObservableVariable<int> mMemberCount = new ObservableInt(0);

        private readonly ObservableInt mDifficulty = new ObservableInt(0);
        public IObservableVariable<bool> SkipTutorial { get; } = new ObservableBool(false);
        

        public IObservableVariable<bool> IsPlayerReady { get; } = new ObservableBool(false);
        public IObservableVariable<bool> IsEditable { get; } = new ObservableBool(false);
        public IObservableVariable<bool> IsReadyToStart { get; } = new ObservableBool(false);
        public IObservableVariable<bool> CanStart { get; } = new ObservableBool(false);
        public IObservableVariable<bool> IsMatchmaking { get; } = new ObservableBool(false);
        public IObservableVariable<bool> IsHost { get; } = new ObservableBool(false);

        private readonly IObservableVariable<MultiplayerUser> mAutoInviteUser = new ObservableVariable<MultiplayerUser>();
        public IObservableVariable<bool> HasLobbyData { get; } = new ObservableBool(false);

        /// <summary>
        /// Subscriptions made here keep this instance reachable from the manager until Dispose
        /// removes them.
        /// </summary>
        public MultiplayerLobbyPanelViewModel(IMultiplayerManager multiplayerManager, IStaticData staticData, BaseConfiguration baseConfiguration)
        {
            mMinMemberCount = MEMBER_COUNT;
            mMultiplayerManager = multiplayerManager;
            mStaticData = staticData;

            mMultiplayerManager.LobbyMemberChanged += OnMemberChanged;

            mMultiplayerManager.GameInitiated += OnGameInitiated;
            mMultiplayerManager.GameStarted += OnGameStarted;
            mMultiplayerManager.GameStop += OnGameStop;

            mMultiplayerManager.LobbyEntered += OnLobbyEntered;
            mMultiplayerManager.LobbyLeft += OnLobbyLeft;
            mMultiplayerManager.LobbyDataChanged += OnLobbyDataChanged;

            mMultiplayerManager.PlayerConnected += OnPlayerConnected;
            mMultiplayerManager.PlayerConnectionFailed += OnPlayerConnectionFailed;
            mMultiplayerManager.PlayerDisconnected += OnPlayerDisconnected;
            mMultiplayerManager.KickedOut += OnKickedOut;

            // TogglePlayer sends this message to the host, and OnAssignPlayer handles it there.
            mMultiplayerManager.RegisterHandler((short) MessagesID.RequestStartCompositing, OnAssignPlayer);
        }

        public virtual void Dispose()
        {
            mMultiplayerManager.UnregisterHandler((short) MessagesID.RequestStartCompositing);

            mMultiplayerManager.GameInitiated -= OnGameInitiated;
            mMultiplayerManager.GameStarted -= OnGameStarted;
            mMultiplayerManager.GameStop -= OnGameStop;

            mMultiplayerManager.LobbyDataChanged -= OnLobbyDataChanged;
            mMultiplayerManager.LobbyMemberChanged -= OnMemberChanged;
            mMultiplayerManager.LobbyEntered -= OnLobbyEntered;
            mMultiplayerManager.LobbyLeft -= OnLobbyLeft;

            mMultiplayerManager.PlayerConnected -= OnPlayerConnected;
            mMultiplayerManager.PlayerConnectionFailed -= OnPlayerConnectionFailed;
            mMultiplayerManager.PlayerDisconnected -= OnPlayerDisconnected;
            mMultiplayerManager.KickedOut -= OnKickedOut;
        }

        /// <summary>
        /// Starts a fresh game setup. Mercenaries get round-robin owners from the current member
        /// count, any savegame brief is cleared, and the result is written to the lobby.
        /// </summary>
        public void InitNewGame(int difficulty, int[] mercenaries, bool skipTutorial)
        {
            mDifficulty.Value = difficulty;
            SkipTutorial.Value = skipTutorial;

            SyncMercAssignment(mercenaries);
            SetSavegameBrief(null);

            Init();
        }

        /// <summary>
        /// Same as InitNewGame, but the mercenary order comes from the brief, which must not be
        /// null. Difficulty and SkipTutorial stay at their current values.
        /// </summary>
        public void InitLoadGame(SavegameBrief brief)
        {
            var mercenaries = brief.MercenaryIds.ToArray();

            SyncMercAssignment(mercenaries);
            SetSavegameBrief(brief);

            Init();
        }

        /// <summary>
        /// Publishes the current assignment. Both arrays are rebuilt from MercAssignments, so they
        /// always have the same length.
        /// </summary>
        private void Init()
        {
            mLobby.Value.SetLobbyData(MERCENARIES, Mercenaries);
            mLobby.Value.SetLobbyData(PLAYER_IDS, PlayerIds);
        }

        /// <summary>
        /// Clears the auto-invite user first, then restores it from the brief's first partner. That
        /// happens only after UpdateUserInfo resolves, so AutoInviteUser stays null until then.
        /// </summary>
        public void SetSavegameBrief(SavegameBrief brief)
        {
            mAutoInviteUser.Value = null;

            if (brief != null)
            {
                mLobby.Value.SetLobbyData(SAVEGAME_BRIEF, brief);

                // A null Partners list gives a null count, which compares as false, so the partner
                // lookup is skipped.
                if (brief.Partners?.Count > 0)
                {
                    MultiplayerUser user = mMultiplayerManager.GetMultiplayerUserFromId(brief.Partners[0].Id);
                    if (user != null)
                    {
                        mMultiplayerManager.UpdateUserInfo(user).Then((IPromise<Nothing> action) => { mAutoInviteUser.Value = user; });
                    }
                }
            }

            // For the host this also runs when brief is null, so the lobby entry is overwritten
            // with null.
            if (IsHost.Value)
            {
                mLobby.Value.SetLobbyData(SAVEGAME_BRIEF, brief);
            }

            mSavegameBrief.Value = brief;
        }

        /// <summary>
        /// The callback runs only once the manager's StartGame promise resolves.
        /// </summary>
        public void StartGame(System.Action action)
        {
            mMultiplayerManager.StartGame().Then((IPromise<Nothing> result) => { action(); });
        }

        /// <summary>
        /// Enabling matchmaking sets IsMatchmaking until OnMatchmakingCompleted clears it.
        /// Disabling clears it at once.
        /// </summary>
        public void Matchmaking(bool enable)
        {
            IsMatchmaking.Value = enable;

            if (enable)
            {
                mMultiplayerManager.StartMatchmaking().Then((IPromise<MatchmakingResult> action) => { OnMatchmakingCompleted(action.Value); });
            }
            else
            {
                mMultiplayerManager.StopMatchmaking();
            }
        }

        /// <summary>
        /// True only when a partner was resolved and is both online and a friend. The log lines
        /// record the two flags for diagnosis.
        /// </summary>
        public bool IsAutoInviteUserValid()
        {
            Logger.Debug.Info($"Safegame multiplayer partner is online: {AutoInviteUser.Value?.IsOnline ?? false}");
            Logger.Debug.Info($"Safegame multiplayer partner is friend: {AutoInviteUser.Value?.IsFriend ?? false}");
            return AutoInviteUser.Value != null && AutoInviteUser.Value.IsOnline && AutoInviteUser.Value.IsFriend;
        }

        public IPromise<Nothing> Reset(string debugText)
        {
            return mMultiplayerManager.Reset(debugText);
        }

        /// <summary>
        /// Each access builds a new array from the assignment models, so callers can change the
        /// result without touching the models.
        /// </summary>
        public int[] Mercenaries => MercAssignments.Select(model => model.MercenaryId.Value).ToArray();
        public int[] PlayerIds => MercAssignments.Select(model => model.PlayerId.Value).ToArray();

        /// <summary>
        /// Asks the host to give mercenary slot playerIndex to the local player. Nothing changes
        /// locally until the host republishes PLAYER_IDS.
        /// </summary>
        public void TogglePlayer(int playerIndex)
        {
            int playerId = mMultiplayerManager.GetPlayerId(mMultiplayerManager.MultiplayerUser);

            mMultiplayerManager.SendToHost((short) MessagesID.RequestStartCompositing, new PlayerAssignment { PlayerIndex = playerIndex, PlayerId = playerId });
        }

        /// <summary>
        /// On the host, a membership change resets every mercenary to round-robin owners for the
        /// new member count. For example, 3 mercenaries and 2 members give owners [1,2,1]. The new
        /// ids are then written to the lobby passed in.
        /// </summary>
        private void OnMemberChanged(Lobby lobby)
        {
            if (mMultiplayerManager.CurrentLobby != null)
            {
                mMemberCount.Value = mMultiplayerManager.CurrentLobby.MemberCount;
            }

            SyncPlayerGroups(lobby);

            if (IsHost.Value)
            {
                SyncMercAssignment(Mercenaries);
                lobby.SetLobbyData(PLAYER_IDS, PlayerIds);
            }

            UpdateCanStart();
        }

        /// <summary>
        /// Makes PlayerGroups hold max(members, MEMBER_COUNT) entries. Existing models are reused,
        /// so setting User refreshes their bindings, and extra entries are dropped from the end.
        /// With one member, slot 0 shows that user and slot 1 gets a null user, an empty slot. A
        /// null lobby or member list leaves the groups as they are.
        /// </summary>
        private void SyncPlayerGroups(Lobby lobby)
        {
            if (lobby?.Members == null)
            {
                return;
            }

            int maxMemberCount = Math.Max(lobby.Members.Count, MEMBER_COUNT);
            for (int i = 0; i < maxMemberCount; i++)
            {
                MultiplayerUser user = i < lobby.Members.Count ? lobby.Members[i] : null;
                if (i >= PlayerGroups.Count)
                {
                    PlayerGroups.Add(new PlayerGroupViewModel(mMultiplayerManager, this, true, i, user));
                }
                else
                {
                    PlayerGroups.ElementAt(i).User = user;
                }
            }

            while (PlayerGroups.Count > maxMemberCount) {
                PlayerGroups.Remove(PlayerGroups.Last());
            }
        }

        /// <summary>
        /// Without explicit player ids, owners are assigned round-robin from 1 to the member count.
        /// With 3 members and 4 mercenaries this gives [1,2,3,1]. Models are reused by index, added
        /// when missing and trimmed from the end.
        /// </summary>
        private void SyncMercAssignment(int[] mercenaries, int[] playerIds = null)
        {
            if (playerIds == null)
            {
                playerIds = new int[mercenaries.Length];
                for (int i = 0; i < playerIds.Length; i++)
                {
                    playerIds[i] = 1 + i % mMemberCount.Value;
                }
            }

            for (int i = 0; i < mercenaries.Length; i++)
            {
                int mercId = mercenaries[i];

                if (i >= MercAssignments.Count)
                {
                    MercAssignments.Add(new MercAssignmentGroupViewModel(mStaticData, mMultiplayerManager, this, i, mercId));
                }
                else
                {
                    MercAssignments.ElementAt(i).SetMercenaryId(mercId);
                }

                // A supplied playerIds array that is shorter than mercenaries leaves the remaining
                // slots assigned to -1.
                MercAssignments.ElementAt(i).AssignToPlayer(i < playerIds.Length ? playerIds[i] : -1);
            }

            while (MercAssignments.Count > mercenaries.Length)
            {
                MercAssignments.Remove(MercAssignments.Last());
            }
        }

        /// <summary>
        /// Only the host can start. Every member must be both connected and ready, and there must
        /// be at least MEMBER_COUNT members. For example, with 2 members where one is ready but not
        /// connected, notReadyCount ends at 1 and CanStart is false.
        /// </summary>
        private void UpdateCanStart()
        {
            Lobby lobby = mLobby.Value;
            if (lobby == null)
            {
                CanStart.Value = false;
                return;
            }

            if (!IsHost.Value)
            {
                CanStart.Value = false;
                return;
            }

            List<MultiplayerUser> members = lobby.Members;
            int notReadyCount = members.Count;
            foreach (MultiplayerUser multiplayerUser in members)
            {
                if (mMultiplayerManager.IsConnected(multiplayerUser))
                {
                    if (multiplayerUser.IsReady)
                    {
                        --notReadyCount;
                    }
                }
            }

            Logger.Debug.Info($"UpdateCanStart: {notReadyCount}, {members.Count}");
            CanStart.Value = notReadyCount == 0 && members.Count >= mMinMemberCount;
        }
        /// <summary>
        /// Applied on every lobby data change. Clients mirror the host's assignment and savegame
        /// brief, while all peers refresh their player groups, ready flags and CanStart, then
        /// notify OnLobbyUpdate listeners.
        /// </summary>
        private void OnLobbyDataChanged(Lobby lobby)
        {
            SyncPlayerGroups(lobby);

            IsPlayerReady.Value = mMultiplayerManager.MultiplayerUser.IsReady;
            IsEditable.Value = !mMultiplayerManager.MultiplayerUser.IsReady;

            if (!mMultiplayerManager.IsHost)
            {
                int[] playerIds = null;
                int[] mercenaries = null;

                // HasLobbyData becomes true only when both entries are present, because the &&
                // stops at the first one that is missing.
                if (lobby.GetLobbyData(PLAYER_IDS, ref playerIds) && lobby.GetLobbyData(MERCENARIES, ref mercenaries))
                {
                    // The comparison runs before SyncMercAssignment overwrites the local ids. A
                    // ready client whose ownership changed is made not ready so it has to confirm
                    // again.
                    if (!PlayerIds.SequenceEqual(playerIds) && mMultiplayerManager.MultiplayerUser.IsReady)
                    {
                        mMultiplayerManager.SetUserReady(false);
                    }

                    SyncMercAssignment(mercenaries, playerIds);
                    HasLobbyData.Value = true;
                }
                else
                {
                    HasLobbyData.Value = false;
                }

                SavegameBrief brief = null;

                if (lobby.GetLobbyData(SAVEGAME_BRIEF, ref brief))
                {
                    mSavegameBrief.Value = brief;
                }
                else
                {
                    mSavegameBrief.Value = null;
                }
            }

            UpdateCanStart();

            OnLobbyUpdate.Value?.Invoke(lobby);
        }

        /// <summary>
        /// Called on entering or leaving a lobby. The groups are cleared so SyncPlayerGroups builds
        /// fresh models for the new lobby instead of reusing ones from the old lobby.
        /// </summary>
        private void SetLobby(Lobby lobby)
        {
            mLobby.Value = lobby;

            PlayerGroups.Clear();

            IsPlayerReady.Value = mMultiplayerManager.MultiplayerUser.IsReady;
            IsEditable.Value = !mMultiplayerManager.MultiplayerUser.IsReady;

            if (lobby != null)
            {
                int[] playerIds = null;
                // The host counts as having data at once. A client counts only once the host has
                // published PLAYER_IDS, and the || skips the read for the host.
                HasLobbyData.Value = mMultiplayerManager.IsHost || lobby.GetLobbyData(PLAYER_IDS, ref playerIds);

                mMemberCount.Value = lobby.MemberCount;
                IsHost.Value = mMultiplayerManager.IsHost;

                SyncPlayerGroups(lobby);
            }
            else
            {
                mMemberCount.Value = 0;
                IsHost.Value = false;
                HasLobbyData.Value = false;
            }
        }

        private void OnGameInitiated()
        {
            GameState.Value = UserInterface.ViewModels.SystemUI.GameState.GameInitated;
        }

        /// <summary>
        /// Only the host gets IsReadyToStart. OnGameStop clears it again.
        /// </summary>
        private void OnGameStarted()
        {
            GameState.Value = UserInterface.ViewModels.SystemUI.GameState.GameStarted;
            if (mMultiplayerManager.IsHost)
            {
                IsReadyToStart.Value = true;
            }
        }

        private void OnGameStop()
        {
            GameState.Value = UserInterface.ViewModels.SystemUI.GameState.GameStopped;
            IsReadyToStart.Value = false;
        }

        /// <summary>
        /// The event argument is not used. The manager's CurrentLobby is taken instead.
        /// </summary>
        private void OnLobbyEntered(Lobby lobby)
        {
            SetLobby(mMultiplayerManager.CurrentLobby);
        }

        private void OnLobbyLeft(Lobby lobby)
        {
            SetLobby(null);
        }

        /// <summary>
        /// Dereferences the current lobby, so a lobby must be set by the time matchmaking
        /// completes.
        /// </summary>
        private void OnMatchmakingCompleted(MatchmakingResult result)
        {
            mMemberCount.Value = Lobby.Value.MemberCount;
            IsMatchmaking.Value = false;
        }

        /// <summary>
        /// A new connection can change the connected-and-ready count, so CanStart is recomputed
        /// after the groups.
        /// </summary>
        private void OnPlayerConnected(MultiplayerUserId player)
        {
            SyncPlayerGroups(mMultiplayerManager.CurrentLobby);
            UpdateCanStart();
        }

        private void OnPlayerConnectionFailed(MultiplayerUserId player)
        {
            OnConnectionError.Value?.Invoke(PlatformError.ConnectionError);
        }

        /// <summary>
        /// The error depends on the local role. A client losing its peer reports the host as gone,
        /// and the host reports a client as gone.
        /// </summary>
        private void OnPlayerDisconnected(MultiplayerUserId player)
        {
            if (!mMultiplayerManager.IsHost)
            {
                OnConnectionError.Value?.Invoke(PlatformError.HostDisconnected);
            }
            else
            {
                OnConnectionError.Value?.Invoke(PlatformError.ClientDisconnected);
            }
        }

        private void OnKickedOut()
        {
            OnConnectionError.Value?.Invoke(PlatformError.KickedOut);
        }

        /// <summary>
        /// Runs on the host. The request's index is checked against the current mercenary count
        /// before anything changes. For example, with PlayerIds [1,2,1], a request with index 2 and
        /// id 2 gives [1,2,2]. That array is then passed to SetPlayerIds, and the local user is
        /// made not ready.
        /// </summary>
        private void OnAssignPlayer(MultiplayerMessage msg)
        {
            PlayerAssignment playerAssignment = msg.ReadMessage<PlayerAssignment>();
            int[] playerIds = PlayerIds;
            if (playerAssignment == null || playerAssignment.PlayerIndex < 0 || playerAssignment.PlayerIndex >= playerIds.Length)
            {
                Logger.Debug.Info($"OnAssignPlayer: player index out of range");
                return;
            }

            playerIds[playerAssignment.PlayerIndex] = playerAssignment.PlayerId;

            SetPlayerIds(playerAssignment.PlayerIndex, playerIds);
            mMultiplayerManager.SetUserReady(false);
        }

        /// <summary>
        /// Slot ids run from 1 to the member count, so 2 members give [1,2]. Entry i of the
        /// helper's result is applied to mercenary model i, so the result must not be longer than
        /// MercAssignments. The final ids are then published to the current lobby.
        /// </summary>
        private void SetPlayerIds(int index, int[] playerIds)
        {
            int[] slotIDs = new int[mMemberCount.Value];
            for (int i = 0; i < slotIDs.Length; i++)
            {
                slotIDs[i] = i + 1;
            }

            var helper = new SlotAssignmentHelper(slotIDs, playerIds);
            helper.ResetAssignment(index);
            int[] newPlayerIds = helper.ToArray();

            for (int i = 0; i < newPlayerIds.Length; ++i)
            {
                MercAssignments.ElementAt(i).AssignToPlayer(newPlayerIds[i]);
            }

            Lobby.Value.SetLobbyData(PLAYER_IDS, PlayerIds);
        }

        /// <summary>
        /// Wire format of the assignment request. All fields are serialized without per-member
        /// attributes, so sender and host must share this class layout.
        /// </summary>
        [ProtoContract(ImplicitFields = ImplicitFields.AllFields)]
        private class PlayerAssignment
        {
            public int PlayerIndex;
            public int PlayerId;
        }
    }
}
