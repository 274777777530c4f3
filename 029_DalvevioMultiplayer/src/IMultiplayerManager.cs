using System;
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.Platform;
using RENSAREN.Core.Compatibility.Timing;

namespace Dalvevio.Multiplayer
{
    /// <summary>
    /// High level handling of the multiplayer system.
    /// </summary>
    public interface IMultiplayerManager : IUpdatableSystem, IDisposable
    {
        #region Data
        /// <summary>
        /// Returns the current active lobby.
        /// </summary>
        Lobby CurrentLobby { get; }

        /// <summary>
        /// Contains the information about the local player.
        /// </summary>
        MultiplayerUser MultiplayerUser { get; }

        /// <summary>
        /// Determines whether this client has authority to control the match.
        /// </summary>
        bool IsHost { get; }
        
        /// <summary>
        /// Determines if a non host player is connected to the host.
        /// </summary>
        bool IsConnectedToHost { get; }

        /// <summary>
        /// Determines whether this client has authority to control the match.
        /// </summary>
        bool HasAuthority { get; }

        /// <summary>
        /// True if the matchmaker is active.
        /// </summary>
        bool IsActive { get; }

        /// <summary>
        /// Determines whether the matchmaker is available.
        /// </summary>
        bool IsEnabled { get; }

        /// <summary>
        /// Determines whether an active game is a multiplayer game.
        /// </summary>
        bool IsMultiplayerGame { get; }

        /// <summary>
        /// The number of players in multiplayer game including the host.
        /// </summary>
        int NumberOfPlayers { get; }

        /// <summary>
        /// The maximum package size supported.
        /// </summary>
        int SupportedPackageSize { get; }

        /// <summary>
        /// Determines whether a multiplayer request from the platform exists and 
        /// can be accepted.
        /// </summary>
        bool HasMultiplayerRequest { get; }

        /// <summary>
        /// Last error that occured for initializing
        /// </summary>
        PlatformError InitializationError { get; }

        /// <summary>
        /// Determines whether the manager is busy.
        /// </summary>
        bool IsBusy { get; }

        /// <summary>
        /// Determines whether the manager is waiting for real-life player and thus pausable. 
        /// </summary>
        bool IsWaiting { get; }

        /// <summary>
        /// Whether game-play of multiplayer is active ("inside" game).
        /// </summary>
        bool IsGamePlayActive { get; set; }
        
        /// <summary>
        /// Whether the game is played as anonymous, click and play
        /// </summary>
        bool IsPlayTogether { get; }
        
        /// <summary>
        /// Reported to listeners through MultiplayerStateChanged.
        /// </summary>
        MultiplayerState CurrentState { get; }
        #endregion

        #region Events
        /// <summary>
        /// Raised once every user has reported ready, matching the ALL_PLAYER_READY message type.
        /// </summary>
        event AllPlayerReadyDelegate AllPlayerReady;
        event GameInitiatedDelegate GameInitiated;
        event GameStartedDelegate GameStarted;
        event GameStopDelegate GameStop;
        event LobbyEnteredDelegate LobbyEntered;
        event LobbyLeftDelegate LobbyLeft;
        /// <summary>
        /// Shares the lobby delegate with LobbyDataChanged; both pass the affected lobby, so
        /// handlers cannot tell them apart by signature.
        /// </summary>
        event LobbyDataChangedDelegate LobbyMemberChanged;
        event LobbyDataChangedDelegate LobbyDataChanged;
        event PlayerConnectedDelegate PlayerConnected;
        event PlayerConnectionFailedDelegate PlayerConnectionFailed;
        event PlayerDisconnectedDelegate PlayerDisconnected;
        event MultiplayerRequestDelegate MultiplayerRequested;
        event OnMultiplayerStateChanged MultiplayerStateChanged;
        event MultiplayerServiceDisconnectedDelegate MultiplayerServiceDisconnected;
        event OnPlayerUnresponsive PlayerUnresponsive;
        event KickedOutDelegate KickedOut;
        #endregion

        #region Methods
        /// <summary>
        /// Completes with Nothing on success; a failure is reported through InitializationError.
        /// </summary>
        IPromise<Nothing> Initialize();
        /// <summary>
        /// The string is a free-form label and does not change what is reset.
        /// </summary>
        IPromise<Nothing> Reset(string debug);

        /// <summary>
        /// Handlers are keyed by message type only; the short should come from MultiplayerMsgType.
        /// </summary>
        void RegisterHandler(short msgType, MultiplayerMessageDelegate handler);
        /// <summary>
        /// Takes no handler, so it drops whatever is registered for the type.
        /// </summary>
        void UnregisterHandler(short msgType);

        /// <summary>
        /// Creates a lobby in the service.
        /// </summary>
        IPromise<Lobby> CreateLobby();
        /// <summary>
        /// Resolves with the joined lobby, which is then exposed as CurrentLobby.
        /// </summary>
        IPromise<Lobby> JoinLobby(Lobby lobby);

        /// <summary>
        /// Searches for active lobbies.
        /// </summary>
        IPromise<List<Lobby>> FindLobby();

        /// <summary>
        /// Returns a list immediately rather than a promise, so it reflects whatever the platform
        /// already holds.
        /// </summary>
        List<MultiplayerUser> GetFriendList();
        void InviteFriends(string invitationText);
        void InvitePlayTogetherInvitees(string invitationText);
        /// <summary>
        /// Meant to be called only when HasMultiplayerRequest is true.
        /// </summary>
        IPromise<Lobby> AcceptMultiplayerRequest();

        /// <summary>
        /// Id is the platform's string form of the user id.
        /// </summary>
        MultiplayerUser GetMultiplayerUserFromId(string id);

        void InviteUser(MultiplayerUser multiplayerUser, string invitationText);
        /// <summary>
        /// Returns a promise because the update goes through the service.
        /// </summary>
        IPromise<Nothing>  UpdateUserInfo(MultiplayerUser multiplayerUser);

        /// <summary>
        /// Kicks a user out of the current lobby.
        /// </summary>
        void KickUser(MultiplayerUser user);
        
        /// <summary>
        /// Mutes a user.
        /// </summary>
        void MuteUser(MultiplayerUser user, bool mute);

        /// <summary>
        /// Shows the profile of a user.
        /// </summary>
        void ShowProfile(MultiplayerUser user);

        /// <summary>
        /// Disconnects a user from the transmission.
        /// </summary>
        void DisconnectUser(MultiplayerUser user);

        /// <summary>
        /// Controls IsWaiting, which marks the manager as pausable while players are awaited.
        /// </summary>
        void SetWaitingForReady(bool wait);

        /// <summary>
        /// Starts the match.
        /// </summary>
        IPromise<Nothing> StartGame();

        /// <summary>
        /// Leaves the match.
        /// </summary>
        IPromise<Nothing> LeaveGame();

        /// <summary>
        /// Determines if a user is connected to the host.
        /// </summary>
        bool IsConnected(MultiplayerUser user);

        /// <summary>
        /// True if the multiplayer supports a text or voice chat system.
        /// </summary>
        bool HasChat { get; }

        //Matchmaking
        IPromise<MatchmakingResult> StartMatchmaking();
        /// <summary>
        /// Pairs with StartMatchmaking; the pending promise then resolves as Canceled.
        /// </summary>
        void StopMatchmaking();

        /// <summary>
        /// Sets the ready state for the user. This is needed for free games.
        /// </summary>
        void SetUserReady(bool value);

        //Communication

        /// <summary>
        /// Sends a message to all users.
        /// </summary>
        void SendToAll(short msgType);

        /// <summary>
        /// Sends a message to the host.
        /// </summary>
        void SendToHost(short msgType);

        /// <summary>
        /// Generic payload overloads; TMsg must be serializable by the transport in use.
        /// </summary>
        void SendToAll<TMsg>(short msgType, TMsg msg);
        void SendToHost<TMsg>(short msgType, TMsg msg);

        /// <summary>
        /// Notifies the user to wait till all animations are done.
        /// </summary>
        void WaitForAllPlayer();

        /// <summary>
        /// Player ids are the game's numbering of users; GetPlayerId is the inverse mapping.
        /// </summary>
        MultiplayerUser GetUser(int playerId);
        int GetPlayerId(MultiplayerUser user);

        NetworkTransmitter NetworkTransmitter { get; }
        /// <summary>
        /// Dispatches a message locally to the handler registered for its type, as if it had been
        /// received.
        /// </summary>
        void FireMessage(MultiplayerMessage msg);
        void FakeInvitation();
        /// <summary>
        /// Restarts the countdown that leads to PlayerUnresponsive.
        /// </summary>
        void ResetUnresponsiveTimer();
        #endregion
    }

    /// <summary>
    /// Result of the matchmaking process.
    /// </summary>
    public enum MatchmakingResult
    {
        /// <summary>
        /// Canceled is the default value of this enum.
        /// </summary>
        Canceled,
        Failed,
        Success
    }

    /// <summary>
    /// Signature used for every handler passed to RegisterHandler.
    /// </summary>
    public delegate void MultiplayerMessageDelegate(MultiplayerMessage msg);
    /// <summary>
    /// Connection events carry only the user id, not the full user.
    /// </summary>
    public delegate void PlayerConnectedDelegate(MultiplayerUserId player);
    public delegate void PlayerDisconnectedDelegate(MultiplayerUserId player);
    public delegate void PlayerConnectionFailedDelegate(MultiplayerUserId player);

    public delegate void LobbyEnteredDelegate(Lobby lobby);
    public delegate void LobbyLeftDelegate(Lobby lobby);
    public delegate void LobbyDataChangedDelegate(Lobby lobby);
    public delegate void MultiplayerRequestDelegate();

    /// <summary>
    /// Parameterless events carry no context, so listeners must query the manager for state.
    /// </summary>
    public delegate void KickedOutDelegate();
    public delegate void OnMultiplayerStateChanged(MultiplayerState state);
    public delegate void MultiplayerServiceDisconnectedDelegate();
    public delegate void OnPlayerUnresponsive();
}
