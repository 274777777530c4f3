using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.Platform;
using RENSAREN.Core.Compatibility.Logging;
using RENSAREN.Core.Compatibility.Time;
using RENSAREN.Core.Compatibility.Timing;

namespace Dalvevio.Multiplayer
{
  public abstract class AMultiplayerManager : IMultiplayerManager, IUpdatableSystem, IDisposable
  {
    protected const     string                              LOG_TAG  = "MultiplayerManager";
    /// <summary>
    /// Maps a message type to the one handler that receives it, and is filled by RegisterHandler.
    /// </summary>
    private readonly    Dictionary<short, MultiplayerMessageDelegate> mHandlers;
    /// <summary>
    /// Counts PLAYER_READY messages received during the current ready round. It goes back to 0 when
    /// the round completes or on reset.
    /// </summary>
    private             int                                 mPlayerReadyCounter;
    private             MultiplayerState                    mCurrentState;
    private             Promise<Nothing>                    mInitializationPromise;
    private             Promise<Lobby>                      mJoinLobbyPromise;
    private             Promise<MatchmakingResult>          mMatchmakingPromise;
    private             Promise<List<Lobby>>                mFindLobbyPromise;
    private             Promise<Nothing>                    mLeaveGamePromise;
    private             Promise<Nothing>                    mLeaveLobbyPromise;
    private             Promise<Nothing>                    mStartGamePromise;
    private             Promise<Nothing>                    mResetPromise;
    /// <summary>
    /// Counts CONFIRM_INITIATE_GAME replies. SendInitiateGame sets it back to 0 before each
    /// broadcast.
    /// </summary>
    private             int                                 mInitiatedCount;
    /// <summary>
    /// Value of UnityEngine.Time.time when the unresponsive timer was last restarted. Update
    /// compares against it.
    /// </summary>
    private             float                               mUnresponsiveTimeStamp;
    /// <summary>
    /// Latches the unresponsive event so it fires at most once per timer restart.
    /// </summary>
    private             bool                                mUnresponsiveMessageShown;
    private             bool                                mWaitingForReady;
    /// <summary>
    /// Transitional states for which IsBusy reports true; they are filled in the constructor.
    /// </summary>
    private readonly    List<MultiplayerState>              BusyStates;

    #region Properties & Events implemented by subclass

    public abstract     MultiplayerUser                     MultiplayerUser         { get; }
    public virtual      Lobby                               CurrentLobby            { get; protected set; }
    /// <summary>
    /// Ownership is decided by comparing the lobby owner with the local user's Id. With no lobby
    /// this is false.
    /// </summary>
    public              bool                                IsHost                  => CurrentLobby != null && CurrentLobby.Owner == MultiplayerUser.Id;
    /// <summary>
    /// Reads as IsHost || (HasHost &amp;&amp; IsConnected(Host)). A client counts as connected only
    /// while a connection to the lobby host exists.
    /// </summary>
    public              bool                                IsConnectedToHost       => IsHost || (CurrentLobby?.HasHost() ?? false) && IsConnected(CurrentLobby.Host);
    /// <summary>
    /// Outside InGame, every instance has authority. Inside a game, only the host does.
    /// </summary>
    public              bool                                HasAuthority            => IsHost || !IsMultiplayerGame;
    public              bool                                IsEnabled               => MultiplayerUser != null;
    /// <summary>
    /// True in any state other than Initialized, including Uninitialized, as long as a user exists.
    /// </summary>
    public              bool                                IsActive                => IsEnabled && mCurrentState != MultiplayerState.Initialized;
    public              bool                                IsMultiplayerGame       => CurrentState == MultiplayerState.InGame;
    public              bool                                IsGamePlayActive        { get; set; }
    public              bool                                IsPlayTogether          { get; protected set; }
    /// <summary>
    /// Counts only lobby members with a live connection, so members who are still joining are
    /// excluded. With no lobby the count is 0.
    /// </summary>
    public              int                                 NumberOfPlayers         => CurrentLobby?.Members.Count(IsConnected) ?? 0;
    public              PlatformError                       InitializationError     { get; protected set; }
    public              MultiplayerState                    CurrentState
    {
      get { return mCurrentState; }
      protected set
      {
        // The guard stops a repeated assignment from re-running the subclass hooks and the event.
        if (mCurrentState != value)
        {
          // The subclass leaves the old state before the field changes, and enters the new one
          // after it. Listeners are told last, so they see the completed transition.
          LeaveState(mCurrentState);
          mCurrentState = value;
          EnterState(mCurrentState);
          MultiplayerStateChanged?.Invoke(mCurrentState);
        }
      }
    }
    public              NetworkTransmitter                  NetworkTransmitter      { get; protected set; }
    public              bool                                HasMultiplayerRequest   => MultiplayerRequest != null;
    public              MultiplayerRequest                  MultiplayerRequest      { get; protected set; }
    /// <summary>
    /// A reset is treated as in progress while its promise is stored. OnResetDone clears the
    /// promise again.
    /// </summary>
    protected           bool                                IsReseting              => mResetPromise != null;

    public event        GameInitiatedDelegate               GameInitiated;
    public event        GameStartedDelegate                 GameStarted;
    public event        GameStopDelegate                    GameStop;
    public event        AllPlayerReadyDelegate              AllPlayerReady;
    public event        LobbyEnteredDelegate                LobbyEntered;
    public event        LobbyLeftDelegate                   LobbyLeft;

    /// <summary>
    /// Is raised when a lobby member has entered or left.
    /// </summary>
    public event        LobbyDataChangedDelegate            LobbyMemberChanged;

    /// <summary>
    /// Is raised when the lobby data has changed.
    /// </summary>
    public event        LobbyDataChangedDelegate            LobbyDataChanged;

    /// <summary>
    /// Is raised when a player has connected.
    /// </summary>
    public event        PlayerConnectedDelegate             PlayerConnected;

    /// <summary>
    /// Is raised when the player failed to connect
    /// </summary>
    public event        PlayerConnectionFailedDelegate      PlayerConnectionFailed;

    /// <summary>
    /// Is raised when a player has disconnected.
    /// </summary>
    public event        PlayerDisconnectedDelegate          PlayerDisconnected;
    public event        MultiplayerRequestDelegate          MultiplayerRequested;
    public event        OnMultiplayerStateChanged           MultiplayerStateChanged;
    public event        MultiplayerServiceDisconnectedDelegate  MultiplayerServiceDisconnected;
    public event        OnPlayerUnresponsive                PlayerUnresponsive;
    public event        KickedOutDelegate                   KickedOut;

    public abstract     AConnectionManager                  ConnectionManager       { get; protected set; }
    public abstract bool HasChat { get; }
    public abstract int SupportedPackageSize { get; }

    protected abstract void DoFindLobby();
    public abstract List<MultiplayerUser>                   GetFriendList              ();
    public abstract MultiplayerUser                         GetMultiplayerUserFromId   (string id);
    public abstract void                                    InviteFriends              (string invitationText);
    public abstract void                                    InviteUser                 (MultiplayerUser multiplayerUser, string invitationText);
    public abstract void                                    InvitePlayTogetherInvitees (string invitationText);
    public abstract IPromise<Nothing>                       UpdateUserInfo             (MultiplayerUser multiplayerUser);
    public abstract void                                    KickUser                   (MultiplayerUser user);
    public abstract void                                    MuteUser                   (MultiplayerUser user, bool mute);
    public abstract void                                    SetUserReady               (bool value);
    public abstract void                                    ShowProfile                (MultiplayerUser user);
    protected abstract void                                 DoStartGame();
    protected abstract void                                 DoUpdate(IDeltaTime delta);
    public abstract void                                    FakeInvitation();

    #endregion
    #region Logic that subclass has to implement

    protected abstract bool DoInitialize();
    protected abstract void DoCreateLobby();
    protected abstract void DoJoinLobby(Lobby lobby);
    protected abstract void DoLeaveLobby();
    protected abstract void DoLeaveGame();
    protected abstract void DoStartMatchmaking();
    protected abstract void DoStopMatchmaking();
    protected abstract void LeaveState(MultiplayerState state);
    protected abstract void EnterState(MultiplayerState state);
    protected abstract void DoSendToAll(MultiplayerMessage msg);
    protected abstract void DoSendToHost(MultiplayerMessage msg);

    #endregion
    #region Logic that is platform specific

    /// <summary>
    /// When DoInitialize returns true, the returned promise stays pending until the subclass calls
    /// SetInitialized. The promise resolves with Nothing on success and on failure alike. Callers
    /// check CurrentState, which ends as Initialized or Uninitialized, to tell the two apart.
    /// </summary>
    public IPromise<Nothing> Initialize()
    {
      mInitializationPromise    = new Promise<Nothing>();
      InitializationError       = PlatformError.NoError;

      Logger.Default.Info($"[{LOG_TAG}] Initialize Multiplayer");
      CurrentState = MultiplayerState.Initializing;
      // A synchronous failure resolves at once. In that case no NetworkTransmitter is created and
      // no handlers are registered.
      if (!DoInitialize())
      {
        Logger.Default.Warning($"[{LOG_TAG}] Failed to initialize MultiplayerManager.");
        CurrentState = MultiplayerState.Uninitialized;
        mInitializationPromise.Set(new Nothing());
        return mInitializationPromise;
      }

      NetworkTransmitter = new NetworkTransmitter(this);
      return mInitializationPromise;
    }

    /// <summary>
    /// Releases all resources used by this MultiplayerManager. Subclasses may override this method to do additional cleanup.
    /// </summary>
    public virtual void Dispose()
    {
      // Clears the reset marker so IsReseting reads false after disposal.
      mResetPromise = null;
      UnregisterHandler(MultiplayerMsgType.INITIATE_GAME);
      UnregisterHandler(MultiplayerMsgType.CONFIRM_INITIATE_GAME);
      UnregisterHandler(MultiplayerMsgType.START_GAME);
      UnregisterHandler(MultiplayerMsgType.PLAYER_READY);
      UnregisterHandler(MultiplayerMsgType.ALL_PLAYER_READY);
      UnregisterHandler(MultiplayerMsgType.SEND_MULTIPLAYER_USER_ID);

      NetworkTransmitter?.Dispose();
      NetworkTransmitter = null;

      ConnectionManager?.Dispose();
      ConnectionManager   = null;

      CurrentState        = MultiplayerState.Uninitialized;
    }

    #endregion
    #region Logic that is the same for all platforms

    /// <summary>
    /// This will leave the current lobby and game, placing the MultiplayerManager in the Initialized state.
    /// What ever is happening at the moment, the reset promise will be set and the MultiplayerManager will be back in the initialized state.
    /// </summary>
    /// <returns>a promise invoked when MM is back in initialized state.</returns>
    public virtual IPromise<Nothing> Reset(string debug)
    {
      Logger.Debug.Info($"[{typeof(AMultiplayerManager).Name}] Reset {debug}");
      if (mResetPromise != null)
      {
        Logger.Debug.Info($"[{typeof(AMultiplayerManager).Name}] Reset already started");
        return mResetPromise;
      }

      Promise<Nothing> promise = new Promise<Nothing>();
      mResetPromise = promise;

      NetworkTransmitter?.Reset();

      // The matchmaking promise is cleared before being resolved so OnMatchmakingCompleted or
      // continuations that run during Set see no pending matchmaking. A late completion after
      // this point is ignored by OnMatchmakingCompleted.
      if (mMatchmakingPromise != null)
      {
        var matchmakingPromise = mMatchmakingPromise;
        mMatchmakingPromise = null;
        matchmakingPromise.Set(MatchmakingResult.Canceled);
      }

      if (CurrentState == MultiplayerState.InGame)
      {
        Logger.Debug.Info($"[{typeof(AMultiplayerManager).Name}] Reset from InGame");
        // From InGame the game must be left first and then the lobby. OnResetDone runs only after
        // both promises resolve.
        LeaveGame().Then(action =>
        {
          LeaveLobby().Then(action2 =>
          {
            OnResetDone();
          });
        });
      }
      else if (CurrentLobby != null)
      {
        Logger.Debug.Info($"[{typeof(AMultiplayerManager).Name}] Reset from InLobby");
        LeaveLobby().Then(result =>
        {
          OnResetDone();
        });
      }
      else
      {
        Logger.Debug.Info($"[{typeof(AMultiplayerManager).Name}] Reset from other state {CurrentState}");
        OnResetDone();
      }

      return promise;
    }

    /// <summary>
    /// Clears the reset field before resolving. A continuation that calls Reset again therefore
    /// starts a fresh reset instead of getting back the promise that is being resolved.
    /// </summary>
    protected virtual void OnResetDone()
    {
      CurrentState = MultiplayerState.Initialized;
      mPlayerReadyCounter = 0;
      IsPlayTogether = false;
      Logger.Debug.Info($"[{typeof(AMultiplayerManager).Name}] OnResetDone");
      var promise = mResetPromise;
      mResetPromise = null;
      promise.Set(new Nothing());
    }

    /// <summary>
    /// Creates a new lobby
    /// </summary>
    public IPromise<Lobby> CreateLobby()
    {
      Logger.Debug.Info($"[{LOG_TAG}] CreateLobby");
      CurrentState = MultiplayerState.InitiatingLobby;
      Promise<Lobby> promise = new Promise<Lobby>();
      mJoinLobbyPromise = promise;
      DoCreateLobby();
      return promise;
    }

    /// <summary>
    /// Join a given lobby
    /// </summary>
    public IPromise<Lobby> JoinLobby(Lobby lobby)
    {
      Logger.Debug.Info($"[{LOG_TAG}] JoinLobby: {lobby}");
      CurrentState = MultiplayerState.InitiatingLobby;
      Promise<Lobby> promise = new Promise<Lobby>();
      mJoinLobbyPromise = promise;
      DoJoinLobby(lobby);
      return promise;
    }

    protected virtual IPromise<Lobby> DoAcceptMultiplayerRequest(MultiplayerRequest request)
    {
      return JoinLobby(request.Lobby);
    }

    /// <summary>
    /// Takes the pending request and clears it first, so HasMultiplayerRequest is already false
    /// while joining. With no request, the caller gets a promise that has already failed with a "no
    /// lobby" exception.
    /// </summary>
    public IPromise<Lobby> AcceptMultiplayerRequest()
    {
      Logger.Debug.Info($"[{LOG_TAG}] Accept multiplayer request");
      MultiplayerRequest request = MultiplayerRequest;
      MultiplayerRequest = null;
      return request != null ? DoAcceptMultiplayerRequest(request) : new Promise<Lobby>().Set(new Exception("no lobby"));
    }

    /// <summary>
    /// Resolved when the subclass calls SetLeaveLobby. Reset uses this method internally.
    /// </summary>
    IPromise<Nothing> LeaveLobby()
    {
      Logger.Default.Info($"[{LOG_TAG}] Leave lobby...");
      CurrentState = MultiplayerState.LeavingLobby;
      Promise<Nothing> promise = new Promise<Nothing>();
      mLeaveLobbyPromise = promise;
      DoLeaveLobby();
      return promise;
    }

    /// <summary>
    /// Find a list of all joinable lobbies
    /// </summary>
    public IPromise<List<Lobby>> FindLobby()
    {
      Promise<List<Lobby>> promise = new Promise<List<Lobby>>();
      mFindLobbyPromise = promise;
      DoFindLobby();
      return promise;
    }

    /// <summary>
    /// This will start a multiplayer matchmaking phase. The matchmaking might end in a irregular state.
    /// </summary>
    public IPromise<MatchmakingResult> StartMatchmaking()
    {
      CurrentState = MultiplayerState.StartMatchmaking;
      Promise<MatchmakingResult> promise = new Promise<MatchmakingResult>();
      mMatchmakingPromise = promise;
      Logger.Debug.Info($"[{LOG_TAG}] StartMatchmaking as: {(IsHost ? "host": "client")}");
      DoStartMatchmaking();
      return promise;
    }

    /// <summary>
    /// Stops a current running matchmaking session. Results in a regular State. You should be back in lobby in case that you are in lobby session.
    /// </summary>
    public void StopMatchmaking()
    {
      CurrentState = MultiplayerState.StopMatchmaking;
      Logger.Debug.Info($"[{LOG_TAG}] SopMatchmaking");
      DoStopMatchmaking();
    }

    /// <summary>
    /// Looks the connection up by user Id and asks the connection manager to drop it. Nothing
    /// happens when there is no connection manager.
    /// </summary>
    public void DisconnectUser(MultiplayerUser user)
    {
      var connection = ConnectionManager?.GetConnection(user.Id);
      ConnectionManager?.Disconnect(connection);
    }

    /// <summary>
    /// Starts the game. Only the host is able to do this. Every player needs to call this method, otherwise the method will fail
    /// </summary>
    public IPromise<Nothing> StartGame()
    {
      CurrentState = MultiplayerState.InitiatingGame;
      Promise<Nothing> promise = new Promise<Nothing>();
      mStartGamePromise = promise;
      FireGameInitiated();
      DoStartGame();
      return promise;
    }

    /// <summary>
    /// A user counts as connected exactly when the connection manager holds a connection for their
    /// Id. Without a manager, every user is disconnected.
    /// </summary>
    public bool IsConnected(MultiplayerUser user)
    {
      return ConnectionManager?.GetConnection(user.Id) != null;
    }
    /// <summary>
    /// Called when the multiplayer game is over for some reason. (completed, failed, canceled etc.)
    /// All players are back in the lobby and the multiplayer state switches to InLobby.
    /// </summary>
    public IPromise<Nothing> LeaveGame()
    {
      Logger.Default.Info($"[{LOG_TAG}] Leave game...");
      CurrentState = MultiplayerState.LeavingGame;
      Promise<Nothing> promise = new Promise<Nothing>();
      mLeaveGamePromise = promise;
      DoLeaveGame();
      return promise;
    }

    public void Update(IDeltaTime delta)
    {
      // UnityEngine.Time.time is in seconds. For example, if the timer restarts at 30 s, the first
      // Update after 150 s while still waiting fires PlayerUnresponsive once. It does not fire
      // again until ResetUnresponsiveTimer is called.
      if (UnityEngine.Time.time - mUnresponsiveTimeStamp > 120.0f 
          && !mUnresponsiveMessageShown
          && mWaitingForReady)
      {
        mUnresponsiveMessageShown = true;
        FirePlayerUnresponsive();
      }
      
      // The subclass update runs on every frame, whether or not the unresponsive check fired.
      DoUpdate(delta);
    }

    public MultiplayerUser GetUser(int playerId)
    {
      // Indexes Members from zero. With no lobby, the lifted comparison with null is false, so the
      // result is null.
      return playerId < CurrentLobby?.MemberCount ? CurrentLobby.Members[playerId] : null;
    }

    /// <summary>
    /// Reports true while CurrentState is one of the transitional states listed in the constructor.
    /// </summary>
    public bool IsBusy              => BusyStates.Contains(CurrentState);
    public bool IsWaiting           => mWaitingForReady;

    /// <summary>
    /// Requires CurrentLobby to be set. If the lobby host is connected, this instance sends
    /// PLAYER_READY to it and waits for ALL_PLAYER_READY. Otherwise there is nobody to wait for, so
    /// AllPlayerReady is raised at once.
    /// </summary>
    public void WaitForAllPlayer()
    {
      if (CurrentLobby.Host != null && IsConnected(CurrentLobby.Host))
      {
        mWaitingForReady = true;
        SendToHost(MultiplayerMsgType.PLAYER_READY);
        ResetUnresponsiveTimer();
      }
      else
      {
        FireAllPlayerReady();
        mWaitingForReady = false;
      }
    }

    /// <summary>
    /// Returns a one-based position in Members, for example 2 for the second of members [A, B, C].
    /// It returns -1 when there is no lobby or the user is not a member. The user must not be null,
    /// because Equals is called on it.
    /// </summary>
    public int GetPlayerId(MultiplayerUser user)
    {
      if (CurrentLobby == null) return -1;
      int index = 1;
      foreach (var member in CurrentLobby.Members)
      {
        if (user.Equals(member))
        {
          return index;
        }
        index++;
      }
      return -1;
    }

    /// <summary>
    /// Restarts the 120-second window and re-arms the single unresponsive event.
    /// </summary>
    public void ResetUnresponsiveTimer()
    {
      mUnresponsiveTimeStamp = UnityEngine.Time.time;
      mUnresponsiveMessageShown = false;
    }

    /// <summary>
    /// Keeps one handler per message type. A null handler is rejected with an error log, and
    /// registering a type again replaces the earlier handler.
    /// </summary>
    public void RegisterHandler(short msgType, MultiplayerMessageDelegate handler)
    {
      if (handler == null)
      {
        Logger.Default.Error($"[{LOG_TAG}] RegisterHandler id: {msgType} handler is null");
        return;
      }
      if (mHandlers.ContainsKey(msgType))
      {
        Logger.Default.Warning($"[{LOG_TAG}] RegisterHandler replacing {msgType}");
        mHandlers.Remove(msgType);
      }
      Logger.Debug.Info($"[{LOG_TAG}] RegisterHandler id: {msgType} handler: {handler.GetType()}");
      mHandlers.Add(msgType, handler);
    }

    public void UnregisterHandler(short msgType)
    {
      mHandlers.Remove(msgType);
    }

    /// <summary>
    /// The message-only overloads send just the type. The generic overloads also serialize a
    /// payload with WriteMessage.
    /// </summary>
    public void SendToAll(short msgType)
    {
      MultiplayerMessage msg = new MultiplayerMessage(msgType);
      DoSendToAll(msg);
    }

    public void SendToHost(short msgType)
    {
      MultiplayerMessage msg = new MultiplayerMessage(msgType);
      DoSendToHost(msg);
    }

    public void SendToAll<TMsg>(short msgType, TMsg msg)
    {
      MultiplayerMessage mpmsg = new MultiplayerMessage(msgType);
      mpmsg.WriteMessage(msg);
      DoSendToAll(mpmsg);
    }

    public void SendToHost<TMsg>(short msgType, TMsg msg)
    {
      MultiplayerMessage mpmsg = new MultiplayerMessage(msgType);
      mpmsg.WriteMessage(msg);
      DoSendToHost(mpmsg);
    }

    public void SendToAll(MultiplayerMessage msg)
    {
      DoSendToAll(msg);
    }

    public void SendToHost(MultiplayerMessage msg)
    {
      DoSendToHost(msg);
    }

    /// <summary>
    /// Setting this to true restarts the unresponsive timer. Setting it to false stops Update from
    /// raising the event.
    /// </summary>
    public void SetWaitingForReady(bool wait)
    {
      mWaitingForReady = wait;
      if (wait) ResetUnresponsiveTimer();
    }

    /// <summary>
    /// Acts only in InitiatingGame. The confirmation count is cleared before broadcasting, so each
    /// attempt counts its replies from zero.
    /// </summary>
    protected void SendInitiateGame()
    {
      if (CurrentState == MultiplayerState.InitiatingGame)
      {
        mInitiatedCount = 0;
        SendToAll(MultiplayerMsgType.INITIATE_GAME);
      }
    }

    /// <summary>
    /// Ignored unless CurrentState is Initializing, which means a late or repeated call changes
    /// nothing and leaves the initialization promise as it is. On success the handshake handlers
    /// are registered before the promise resolves.
    /// </summary>
    protected void SetInitialized(bool success)
    {
      if (CurrentState == MultiplayerState.Initializing)
      {
        if (success)
        {
          RegisterHandler(MultiplayerMsgType.INITIATE_GAME, OnInitiateGame);
          RegisterHandler(MultiplayerMsgType.CONFIRM_INITIATE_GAME, OnConfirmInitiateGame);
          RegisterHandler(MultiplayerMsgType.START_GAME, OnGameStart);
          RegisterHandler(MultiplayerMsgType.PLAYER_READY, OnPlayerReady);
          RegisterHandler(MultiplayerMsgType.ALL_PLAYER_READY, OnAllPlayerReady);
          CurrentState = MultiplayerState.Initialized;
          RegisterHandler(MultiplayerMsgType.SEND_MULTIPLAYER_USER_ID, OnMultiplayerUserIdReceived);
          Logger.Default.Info($"[{LOG_TAG}] MultiplayerManager initialized");
        }
        else
        {
          CurrentState = MultiplayerState.Uninitialized;
          Logger.Default.Info($"[{LOG_TAG}] MultiplayerManager failed");
        }

        mInitializationPromise.Set(new Nothing());
      }
    }

    /// <summary>
    /// The local user's ready flag is cleared for the new lobby. LobbyEntered fires before the join
    /// promise resolves, so listeners see the lobby before the caller's continuation runs.
    /// </summary>
    protected void SetInLobby(Lobby lobby)
    {
      CurrentLobby = lobby;

      this.MultiplayerUser.IsReady = false;
      CurrentState = MultiplayerState.InLobby;
      Logger.Default.Info($"[{LOG_TAG}] SetInLobby to {lobby.Name}");
      FireLobbyEntered();
      Promise<Lobby> promise = mJoinLobbyPromise;
      mJoinLobbyPromise = null;
      promise?.Set(CurrentLobby);
    }

    /// <summary>
    /// Returns to Initialized and fails the pending join or create promise with a PlatformException
    /// that carries the error.
    /// </summary>
    protected void SetInLobbyFailed(PlatformError error)
    {
      Logger.Default.Info($"[{LOG_TAG}] SetInLobby failed");
      Promise<Lobby> promise = mJoinLobbyPromise;
      mJoinLobbyPromise = null;
      CurrentState = MultiplayerState.Initialized;
      promise?.Set(new PlatformException(error));
    }

    /// <summary>
    /// If a game was started, set inGame. InGame means, multiplayer relevant things can happen.
    /// </summary>
    protected void SetInGame()
    {
      CurrentState = MultiplayerState.InGame;
      Promise<Nothing> promise = mStartGamePromise;
      mStartGamePromise = null;
      FireGameStarted();
      promise?.Set(new Nothing());
    }

    /// <summary>
    /// The lobby is captured before CurrentLobby is cleared so that LobbyLeft still receives it.
    /// Disposing the connection manager makes IsConnected false and NumberOfPlayers 0 from here on.
    /// </summary>
    protected void SetLeaveLobby()
    {
      Lobby lobby             = CurrentLobby;
      CurrentLobby            = null;

      ConnectionManager?.Dispose();
      ConnectionManager       = null;

      CurrentState            = MultiplayerState.Initialized;
      Promise<Nothing> promise = mLeaveLobbyPromise;
      mLeaveLobbyPromise      = null;
      FireLobbyLeft(lobby);
      promise?.Set(new Nothing());
    }

    /// <summary>
    /// Returns to InLobby, raises GameStop, then resolves the LeaveGame promise.
    /// </summary>
    protected void SetLeaveGame()
    {
      CurrentState = MultiplayerState.InLobby;
      Promise<Nothing> promise = mLeaveGamePromise;
      mLeaveGamePromise = null;
      FireGameStop();
      promise?.Set(new Nothing());
    }

    protected void OnLobbyListReceived(List<Lobby> list)
    {
      Promise<List<Lobby>> promise = mFindLobbyPromise;
      mFindLobbyPromise = null;
      promise?.Set(list);
    }

    protected void FireGameInitiated()
    {
      Logger.Debug.Info($"{nameof(AMultiplayerManager)}.{nameof(FireGameInitiated)}()");
      GameInitiated?.Invoke();
    }

    protected void FireGameStarted()
    {
      Logger.Debug.Info($"{nameof(AMultiplayerManager)}.{nameof(FireGameStarted)}()");
      GameStarted?.Invoke();
    }

    protected void FireGameStop()
    {
      Logger.Debug.Info($"{nameof(AMultiplayerManager)}.{nameof(FireGameStop)}()");
      GameStop?.Invoke();
    }

    protected void FireLobbyEntered()
    {
      Logger.Debug.Info($"{nameof(AMultiplayerManager)}.{nameof(FireLobbyEntered)}()");
      LobbyEntered?.Invoke(CurrentLobby);
    }

    protected void FireLobbyLeft(Lobby lobby)
    {
      Logger.Debug.Info($"{nameof(AMultiplayerManager)}.{nameof(FireLobbyLeft)}({lobby})");
      LobbyLeft?.Invoke(lobby);
    }

    protected void FireLobbyMemberChanged()
    {
      Logger.Debug.Info($"{nameof(AMultiplayerManager)}.{nameof(FireLobbyMemberChanged)}()");
      LobbyMemberChanged?.Invoke(CurrentLobby);
    }

    protected void FireLobbyDataChanged()
    {
      Logger.Debug.Info($"{nameof(AMultiplayerManager)}.{nameof(FireLobbyDataChanged)}()");
      LobbyDataChanged?.Invoke(CurrentLobby);
    }

    /// <summary>
    /// Takes and clears the promise before resolving it. A completion that arrives after Reset has
    /// already cancelled the promise finds null and is ignored.
    /// </summary>
    protected void OnMatchmakingCompleted(MatchmakingResult result)
    {
      Promise<MatchmakingResult> promise = mMatchmakingPromise;
      mMatchmakingPromise = null;
      promise?.Set(result);
    }

    /// <summary>
    /// Message types with no registered handler are dropped silently.
    /// </summary>
    public void FireMessage(MultiplayerMessage msg)
    {
      if (mHandlers.ContainsKey(msg.Type))
      {
        mHandlers[msg.Type].Invoke(msg);
      }
    }

    /// <summary>
    /// The waiting flag is cleared before the event fires, so handlers already see IsWaiting as
    /// false and the unresponsive check stops.
    /// </summary>
    protected void FireAllPlayerReady()
    {
      mWaitingForReady = false;
      Logger.Debug.Info($"{nameof(AMultiplayerManager)}.{nameof(FireAllPlayerReady)}");
      AllPlayerReady?.Invoke();
    }

    protected void FirePlayerConnected(MultiplayerUserId player)
    {
      Logger.Debug.Info($"{nameof(AMultiplayerManager)}.{nameof(FirePlayerConnected)}({player})");
      PlayerConnected?.Invoke(player);
    }

    protected void FirePlayerConnectionFailed(MultiplayerUserId player)
    {
      Logger.Debug.Info($"{nameof(AMultiplayerManager)}.{nameof(FirePlayerConnectionFailed)}({player})");
      PlayerConnectionFailed?.Invoke(player);
    }

    protected void FirePlayerDisconnected(MultiplayerUserId player)
    {
      Logger.Debug.Info($"{nameof(AMultiplayerManager)}.{nameof(FirePlayerDisconnected)}({player})");
      PlayerDisconnected?.Invoke(player);
    }

    protected void FireMultiplayerRequested()
    {
      Logger.Debug.Info($"{nameof(AMultiplayerManager)}.{nameof(FireMultiplayerRequested)}()");
      MultiplayerRequested?.Invoke();
    }

    protected void FireMultiplayerServiceDisconnected()
    {
      Logger.Debug.Info($"{nameof(AMultiplayerManager)}.{nameof(FireMultiplayerServiceDisconnected)}()");
      MultiplayerServiceDisconnected?.Invoke();
    }

    protected void FirePlayerUnresponsive()
    {
      Logger.Debug.Info($"{nameof(AMultiplayerManager)}.{nameof(FirePlayerUnresponsive)}()");
      PlayerUnresponsive?.Invoke();
    }

    protected void FireKickedOut()
    {
      Logger.Debug.Info($"{nameof(AMultiplayerManager)}.{nameof(FireKickedOut)}()");
      KickedOut?.Invoke();
    }

    /// <summary>
    /// The two checks run in sequence. An instance in InLobby moves to InitiatingGame, then matches
    /// the second check and confirms in the same call. An instance already in InitiatingGame only
    /// confirms, and any other state ignores the message.
    /// </summary>
    private void OnInitiateGame(MultiplayerMessage msg)
    {
      Logger.Debug.Info($"[{LOG_TAG}] InitiateGame received");
      if (CurrentState == MultiplayerState.InLobby)
      {
        CurrentState = MultiplayerState.InitiatingGame;
        FireGameInitiated();
      }

      if (CurrentState == MultiplayerState.InitiatingGame)
      {
        SendToHost(MultiplayerMsgType.CONFIRM_INITIATE_GAME);
      }
    }

    /// <summary>
    /// The START_GAME broadcast depends on exact equality. For example, with 3 connected players
    /// the third confirmation triggers it, and a fourth makes the count 4, which does not send
    /// START_GAME again.
    /// </summary>
    private void OnConfirmInitiateGame(MultiplayerMessage msg)
    {
      Logger.Debug.Info($"[{LOG_TAG}] ConfirmInitiateGame received");
      if (CurrentState == MultiplayerState.InitiatingGame)
      {
        mInitiatedCount++;
        if (mInitiatedCount == NumberOfPlayers)
        {
          SendToAll(MultiplayerMsgType.START_GAME);
        }
      }
    }

    /// <summary>
    /// Only an instance waiting in InitiatingGame enters the game. Other states ignore START_GAME.
    /// </summary>
    private void OnGameStart(MultiplayerMessage msg)
    {
      Logger.Debug.Info($"[{LOG_TAG}] GameStart received");
      if (CurrentState == MultiplayerState.InitiatingGame)
      {
        SetInGame();
      }
    }

    /// <summary>
    /// Uses &gt;= and then sets the counter back to 0. For example, with 2 connected players the
    /// second PLAYER_READY broadcasts ALL_PLAYER_READY, and the next round counts from zero.
    /// </summary>
    private void OnPlayerReady(MultiplayerMessage msg)
    {
      mPlayerReadyCounter++;
      if (mPlayerReadyCounter >= NumberOfPlayers)
      {
        mPlayerReadyCounter = 0;
        SendToAll(MultiplayerMsgType.ALL_PLAYER_READY);
      }
    }

    private void OnAllPlayerReady(MultiplayerMessage msg)
    {
      FireAllPlayerReady();
    }

    /// <summary>
    /// Reads the string payload as the sender's user Id and attaches it to the sending connection.
    /// PlayerConnected is raised only after that, so handlers can resolve the connection by Id.
    /// </summary>
    private void OnMultiplayerUserIdReceived(MultiplayerMessage msg)
    {
      MultiplayerUserId id = new MultiplayerUserId(msg.ReadMessage<string>());
      msg.Sender.MultiplayerUserId = id;
      Logger.Debug.Info("Get userId: " + id.Value);
      FirePlayerConnected(id);
    }

    /// <summary>
    /// BusyStates lists the transitional states that IsBusy checks, such as initializing, joining,
    /// starting, leaving and matchmaking.
    /// </summary>
    protected AMultiplayerManager()
    {
      mHandlers = new Dictionary<short, MultiplayerMessageDelegate>();
      BusyStates = new List<MultiplayerState>()
      {
        MultiplayerState.Initializing,
        MultiplayerState.InitiatingLobby,
        MultiplayerState.InitiatingGame,
        MultiplayerState.LeavingGame,
        MultiplayerState.LeavingLobby,
        MultiplayerState.StartMatchmaking,
        MultiplayerState.InitiatingLobbyMatchmaking,
        MultiplayerState.StopMatchmaking
      };
    }


    #endregion
  }
}
