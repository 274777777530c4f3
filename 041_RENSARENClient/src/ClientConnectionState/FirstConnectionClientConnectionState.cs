/*
 * Validates the first connection: the constructor hands the connection to the owner, which builds
 * the heartbeat monitor, and entry compares the required gameplay version with the client's own. A
 * mismatch goes to hard disconnection with a message starting "101"; a match pauses the heartbeat,
 * enters the connected state and then tells the dispatcher's observers about the connection.
 */
using JetBrains.Annotations;
using RENSAREN.Client.Interfaces.APlayLibraries;
using RENSAREN.Client.Interfaces.ClientConnectionState;
using RENSAREN.Core.Compability.Logging;

namespace RENSAREN.Client.ClientConnectionState
{
	internal sealed class FirstConnectionClientConnectionState : AClientConnectionState
	{
		private readonly IGameClientConnection mClientConnectionObject;
		private readonly IClientConnectionStateDispatcher mDispatcher;
		private readonly string mGameplayVersion;

		public FirstConnectionClientConnectionState(IStateMachineInternals stateOwner, StateFactory stateFactory, IGameClientConnection clientConnectionObject, IClientConnectionStateDispatcher dispatcher, string gameplayVersion)
			: base(stateOwner, stateFactory)
		{
			mClientConnectionObject = clientConnectionObject;
			mDispatcher = dispatcher;
			mGameplayVersion = gameplayVersion;
			// Runs when the factory builds the state, before it is entered.
			StateOwner.SetGameClientConnection(clientConnectionObject);
		}

		public override void OnStateEntered()
		{
			// Plain string equality, so the versions must match exactly, including case.
			if (mGameplayVersion != mClientConnectionObject.RequiredGameplayVersion)
			{
				string message = string.Format("101: Different Gameplay Version required: {0}, actual: {1}", mClientConnectionObject.RequiredGameplayVersion, mGameplayVersion);
                Logger.Error(message);
                StateOwner.SwitchState(StateFactory.HardDisconnected(message));               
            }
			else
			{
				mDispatcher.PauseHeartBeat();
				StateOwner.SwitchState(this.StateFactory.Connected());
				StateOwner.Dispatcher.OnConnected(mClientConnectionObject);
			}
		}
	}
}
