/*
 * Retries connecting through the dispatcher's fallback path: on entry it asks the dispatcher to
 * try a fallback connection and moves to hard disconnection if that is refused, otherwise it arms
 * a timeout. A timeout or failed connection enters a fresh instance of this state, which tries
 * again; a connection leads to the first-connection check and a rejection to hard disconnection.
 */
using Dalvevio.Unity.LocalizationManagment;
using RENSAREN.Client.Interfaces.APlayLibraries;
using RENSAREN.Core.Compability.Interfaces.Timing;
using RENSAREN.Core.Compability.Logging;
using RENSAREN.Core.Compability.Timing;

namespace RENSAREN.Client.ClientConnectionState
{
    public class FallbackConnectionState : AClientConnectionState
    {
        private readonly string mCannotConnectMessage;
        /// <summary>
        /// Stays null when TryConnectFallback returned false, which is why OnStateExited checks it.
        /// </summary>
        private DelayTask mTimeoutTask;
        private readonly IUpdateDispatcher mUpdateDispatcher;
        private readonly float mInitialConnectTimeoutInSeconds;

        public FallbackConnectionState(IStateMachineInternals stateOwner, StateFactory stateFactory, IUpdateDispatcher updateDispatcher, float initialConnectTimeoutInSeconds)
            : base(stateOwner, stateFactory)
        {
            mUpdateDispatcher = updateDispatcher;
            mInitialConnectTimeoutInSeconds = initialConnectTimeoutInSeconds;
            // Translated once per instance; the factory builds a new instance for each fallback
            // attempt.
            mCannotConnectMessage = LocalizationManager.Instance.TranslateText("OkDialogue_CannotConnectMessage");
        }

        public override void OnStateEntered()
        {
	        if (!StateOwner.Dispatcher.TryConnectFallback())
	        {
		        StateOwner.SwitchState(StateFactory.HardDisconnected(mCannotConnectMessage));
	        }
	        else
	        {
		        mTimeoutTask = new DelayTask(mInitialConnectTimeoutInSeconds, OnConnectTimedOut);
				mUpdateDispatcher.Schedule(mTimeoutTask);
	        }
	        
			base.OnStateEntered();
        }

		public override void OnStateExited()
		{
			if (mTimeoutTask != null)
				mTimeoutTask.Abort();
			base.OnStateExited();
		}

	    private void OnConnectTimedOut()
	    {
		    Logger.Info("FallbackConnectionState.OnConnectTimedOut()");
		    // Enters a new fallback state rather than re-arming this one, so TryConnectFallback is
		    // asked again and a new timeout is scheduled.
		    StateOwner.SwitchState(StateFactory.FallbackConnect());
	    }
		
        public override void OnConnectionFailed()
        {
			StateOwner.SwitchState(StateFactory.FallbackConnect());
	        base.OnConnectionFailed();
        }

        public override void OnConnectionRejected(string reason)
	    {
		    StateOwner.SwitchState(StateFactory.HardDisconnected(reason));
		    base.OnConnectionRejected(reason);
	    }

        public override void OnConnect(IGameClientConnection clientConnection)
        {
            StateOwner.SwitchState(StateFactory.FirstConnection(clientConnection));
	        base.OnConnect(clientConnection);
        }
    }
}
