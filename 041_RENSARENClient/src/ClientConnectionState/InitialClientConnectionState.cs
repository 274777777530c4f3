/*
 * Waits for the first connection attempt: entry schedules a timeout, and exit aborts it. A timeout
 * or failed connection moves to the fallback state, a connection to the first-connection check,
 * and a rejection or disconnect to hard disconnection, the latter with the cannot-connect message.
 */
using Dalvevio.Unity.LocalizationManagment;
using RENSAREN.Client.Interfaces.APlayLibraries;
using RENSAREN.Core.Compability.Interfaces.Timing;
using RENSAREN.Core.Compability.Logging;
using RENSAREN.Core.Compability.Timing;

namespace RENSAREN.Client.ClientConnectionState
{
	internal sealed class InitialClientConnectionState : AClientConnectionState
	{ 
		private readonly IUpdateDispatcher mUpdateDispatcher;
		private readonly float mInitialConnectTimeoutInSeconds;
		private readonly string mCannotConnectMessage;
		
		private DelayTask mTimeoutTask;

		public InitialClientConnectionState(IStateMachineInternals stateOwner, StateFactory stateFactory, IUpdateDispatcher updateDispatcher, float initialConnectTimeoutInSeconds)
			: base(stateOwner, stateFactory)
		{
			mUpdateDispatcher = updateDispatcher;
			mInitialConnectTimeoutInSeconds = initialConnectTimeoutInSeconds;
			mCannotConnectMessage = LocalizationManager.Instance.TranslateText("OkDialogue_CannotConnectMessage");
		}

		public override void OnStateEntered()
		{
			mTimeoutTask = new DelayTask(mInitialConnectTimeoutInSeconds, OnConnectTimedOut);
			mUpdateDispatcher.Schedule(mTimeoutTask);
			base.OnStateEntered();
		}

		public override void OnStateExited()
		{
			// No null check is needed because SwitchState always enters a state before it exits
			// it, and entry creates the task.
			mTimeoutTask.Abort();
			base.OnStateExited();
		}

		private void OnConnectTimedOut()
		{
			Logger.Info("InitialClientConnectionState.OnConnectTimedOut()");
			StateOwner.SwitchState(StateFactory.FallbackConnect());
		}

		public override void OnConnect(IGameClientConnection clientConnection)
	    {
		    StateOwner.SwitchState(StateFactory.FirstConnection(clientConnection));
	    }

		public override void OnConnectionFailed()
		{
			StateOwner.SwitchState(StateFactory.FallbackConnect());
		}

		public override void OnConnectionRejected(string reason)
		{
			StateOwner.SwitchState(StateFactory.HardDisconnected(reason));
		}

		public override void OnDisconnect()
		{
			StateOwner.SwitchState(StateFactory.HardDisconnected(mCannotConnectMessage));
		}
	}
}
