/*
 * Runs the client's connection state machine: it forwards connection events from the observed game
 * client into whichever state object is current, and the states call back into it to switch state,
 * stamp reconnect times, drive the heartbeat and raise the public connection events. The
 * constructor builds the StateFactory, subscribes to the current client and enters the initial
 * state. When the observed value changes, the old client is unsubscribed and the new one
 * subscribed. Dispose stops following value changes and unsubscribes the current client.
 */
using System;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.APlayIntegration;
using RENSAREN.Client.Interfaces.APlayLibraries;
using RENSAREN.Client.Interfaces.ClientConnectionState;
using RENSAREN.Core.Compability.Communication;
using RENSAREN.Core.Compability.Interfaces.Communication;
using RENSAREN.Core.Compability.Interfaces.Timing;
using RENSAREN.Core.Compability.Logging;
using RENSAREN.Core.Compability.Time;
using RENSAREN.Core.Compability.Timing;

namespace RENSAREN.Client.ClientConnectionState
{
    public sealed class ClientConnectionStateOwner : IStateMachineInternals, IClientConnectionStateMachine, IDisposable, IDisconnectableClient, IClientConnectionStateDispatcher
    {
        /// <summary>
        /// Observed holder of the game client; its current Value is read directly by CallReconnect
        /// and SetGameClientConnection.
        /// </summary>
        private readonly IObservableValue<IAPlayGameClient> mJalroRix;
        private readonly StateFactory mStateFactory;
        private readonly IBackgroundRunner mBackgroundRunner;
        private readonly IUpdateDispatcher mUpdateDispatcher;
        private readonly float mReconnectTimeInSeconds;

        private Action mOnConnectedDelegate;
        private Action<float> mOnSoftDisconnectedDelegate;
        private Action<float> mOnReconnectedDelegate;
        private Action mOnHardDisconnectedDelegate;
        private HeartBeatMonitor mHeartBeatMonitor;
        /// <summary>
        /// The client whose events are currently subscribed; it is null when none is, so
        /// DisposeCurrentJalroRix can unsubscribe exactly once.
        /// </summary>
        private IAPlayGameClient mCurrentJalroRix;

        public DateTime LastReconnectTimestamp { get; private set; }
        public StateMachineDispatcher Dispatcher { get; private set; }
        public DateTime DisconnectTimestamp { get; set; }
        public IGameClientConnection GameClientConnection { get; set; }
        private AClientConnectionState CurrentState { get; set; }

        public ClientConnectionStateOwner(IObservableValue<IAPlayGameClient> jalroRix, IBackgroundRunner backgroundRunner, 
	        IUpdateDispatcher updateDispatcher, float reconnectTimeInSeconds, float initialConnectTimeoutInSeconds, string gameplayVersion)
        {
            // The factory must exist before SwitchState below, because the initial state is taken
            // from it; this instance is passed both as state owner and as dispatcher.
            mStateFactory = new StateFactory(this, reconnectTimeInSeconds, updateDispatcher, initialConnectTimeoutInSeconds, this, gameplayVersion);

            mJalroRix = jalroRix;
            mBackgroundRunner = backgroundRunner;
            mUpdateDispatcher = updateDispatcher;
            mReconnectTimeInSeconds = reconnectTimeInSeconds;
            mJalroRix.ValueChanged += OnJalroRixChanged;

            RegisterJalroRixEvents(mJalroRix.Value);

            // Dispatcher is only assigned after the initial state has been entered, so that
            // state's entry must not reach the Dispatcher.
            SwitchState(StateFactory.Initial());
            Dispatcher = new StateMachineDispatcher();
        }

        /// <summary>
        /// The argument is ignored and mJalroRix.Value is read instead; a null new value leaves no
        /// client subscribed.
        /// </summary>
        private void OnJalroRixChanged(IAPlayGameClient client)
        {
            DisposeCurrentJalroRix();
	        RegisterJalroRixEvents(mJalroRix.Value);
        }

        private void DisposeCurrentJalroRix()
        {
	        if (mCurrentJalroRix != null)
	        {
		        UnregisterJalroRixEvents(mCurrentJalroRix);
		        mCurrentJalroRix = null;
	        }
        }

        public void RegisterObserver(IClientConnectionStateMachineObserver observer)
        {
            Dispatcher.AddObserver(observer);
        }

        public StateFactory StateFactory
        {
            get { return mStateFactory; }
        }

        public bool IsConnected
        {
            get { return CurrentState.IsConnected; }
        }

        /// <summary>
        /// CurrentState is set before the new state's OnStateEntered runs, so a state that switches
        /// again during its own entry (as FirstConnection does) is exited correctly by the nested
        /// call.
        /// </summary>
        public void SwitchState(AClientConnectionState newState)
        {
            if (CurrentState != null)
            {
                CurrentState.OnStateExited();
            }

            CurrentState = newState;
            newState.OnStateEntered();
        }

        private void RegisterJalroRixEvents(IAPlayGameClient jalroRix)
        {
	        if (jalroRix == null)
		        return;
	        
           mCurrentJalroRix = jalroRix;
	        jalroRix.OnConnected += OnAPlayConnected;
            jalroRix.OnDisconnected += OnAPlayDisconnected;
            jalroRix.OnConnectionFailed += OnAPlayConnectionFailed;
            jalroRix.OnReconnected += OnAPlayReconnected;
            jalroRix.OnConnectionRejected += OnAplayConnectionRejected;

            // The client is also registered with the update dispatcher so it is updated each
            // frame; UnregisterJalroRixEvents undoes both steps.
            mUpdateDispatcher.Register(jalroRix);
        }

        private void UnregisterJalroRixEvents(IAPlayGameClient jalroRix)
        {
	        if (jalroRix == null)
		        return;
	        
	        jalroRix.OnConnected -= OnAPlayConnected;
	        jalroRix.OnDisconnected -= OnAPlayDisconnected;
	        jalroRix.OnConnectionFailed -= OnAPlayConnectionFailed;
	        jalroRix.OnReconnected -= OnAPlayReconnected;
	        jalroRix.OnConnectionRejected -= OnAplayConnectionRejected;

	        mUpdateDispatcher.Unregister(jalroRix);
        }

        private void OnAplayConnectionRejected(string reason)
        {
            Logger.Info("Connection rejected: {0}", reason);
            CurrentState.OnConnectionRejected(reason);
        }

        /// <summary>
        /// The current state reacts first, then OnReconnected listeners are invoked with 0.
        /// </summary>
        private void OnAPlayReconnected()
        {
            CurrentState.OnReconnected();
            if (mOnReconnectedDelegate != null)
                mOnReconnectedDelegate(0);
        }

        private void OnAPlayConnectionFailed()
        {
            CurrentState.OnConnectionFailed();
        }

        /// <summary>
        /// The state handles the connection before OnConnected listeners run, so they see the state
        /// it switched to.
        /// </summary>
        private void OnAPlayConnected(IGameClientConnection clientCommunicationObject)
        {
            CurrentState.OnConnect(clientCommunicationObject);
            if (mOnConnectedDelegate != null)
                mOnConnectedDelegate();
        }

        public float ReconnectTimeInSeconds
        {
            get { return mReconnectTimeInSeconds; }
        }

        public IHeartBeatMonitor HeartBeatMonitor
        {
            get { return mHeartBeatMonitor; }
        }

        private void OnAPlayDisconnected()
        {
            CurrentState.OnDisconnect();
        }

        /// <summary>
        /// Called from FirstConnectionClientConnectionState's constructor; each call builds a new
        /// heartbeat monitor on the given connection and schedules its Update with the update
        /// dispatcher.
        /// </summary>
        public void SetGameClientConnection(IGameClientConnection gameClientConnection)
        {
            GameClientConnection = gameClientConnection;
            mHeartBeatMonitor = new HeartBeatMonitor(GameClientConnection, mJalroRix.Value, 30, ATimeProvider.Current, mReconnectTimeInSeconds);
            mUpdateDispatcher.Schedule(new UpdatableAction(mHeartBeatMonitor.Update));
        }

        /// <summary>
        /// Logs a warning instead of acting when SetGameClientConnection has not yet created the
        /// monitor.
        /// </summary>
        public void PauseHeartBeat()
        {
            if (mHeartBeatMonitor != null)
                mHeartBeatMonitor.Pause();
            else
                Logger.Warning("ClientConnectionStateOwner.PauseHeartBeat() was called although heartbeat wasn't initialized");
        }

        public void ResetAndResumeHeartBeat()
        {
            if (mHeartBeatMonitor != null)
                mHeartBeatMonitor.ResetAndResume();
            else
                Logger.Warning("ClientConnectionStateOwner.ResetAndResumeHeartBeat() was called although heartbeat wasn't initialized");
        }

        /// <summary>
        /// The timestamp lets SoftDisconnectedClientConnectionState enforce its quiet period; the
        /// client's Reconnect is queued on the background runner rather than called here, and the
        /// method group is bound now, so Value must not be null.
        /// </summary>
        public void CallReconnect()
        {
            LastReconnectTimestamp = ATimeProvider.Current.UtcNow;
            mBackgroundRunner.Queue(mJalroRix.Value.Reconnect);
        }

        public void CallHardDisconnect()
        {
            Logger.Info("Hard disconnect");
            if (mOnHardDisconnectedDelegate != null)
                mOnHardDisconnectedDelegate();
        }

        /// <summary>
        /// Listeners receive the full reconnect window, not the time remaining.
        /// </summary>
        public void CallSoftDisconnected()
        {
            if (mOnSoftDisconnectedDelegate != null)
                mOnSoftDisconnectedDelegate(ReconnectTimeInSeconds);
        }

        /// <summary>
        /// Explicit add and remove keep the handlers in private delegates, which the event handlers
        /// and Call methods above invoke only when non-null.
        /// </summary>
        public event Action OnConnected
        {
            add { mOnConnectedDelegate += value; }
            remove { mOnConnectedDelegate -= value; }
        }

        public event Action<float> OnSoftDisconnected
        {
            add { mOnSoftDisconnectedDelegate += value; }
            remove { mOnSoftDisconnectedDelegate -= value; }
        }

        public event Action<float> OnReconnected
        {
            add { mOnReconnectedDelegate += value; }
            remove { mOnReconnectedDelegate -= value; }
        }

        public event Action OnHardDisconnected
        {
            add { mOnHardDisconnectedDelegate += value; }
            remove { mOnHardDisconnectedDelegate -= value; }
        }

        public void Dispose()
        {
            // Unhooking ValueChanged first keeps a later value change from subscribing a client
            // again after disposal.
            mJalroRix.ValueChanged -= OnJalroRixChanged;
            DisposeCurrentJalroRix();
        }

        /// <summary>
        /// Starts a reconnect attempt directly without changing the current state.
        /// </summary>
        public void SoftDisconnect()
        {
            CallReconnect();
        }

        public void HardDisconnect()
        {
        }

        public void Reconnected()
        {
        }
    }
}
