/*
 * Decides the next step after a reconnectable disconnect: entry notifies the dispatcher, then
 * measures the time since DisconnectTimestamp and since the last reconnect request. When the
 * window has run out it moves to hard disconnection; when the last request is younger than the
 * quiet period it waits; otherwise it starts reconnecting with the remaining time.
 */
using System;
using JetBrains.Annotations;
using RENSAREN.Client.Interfaces.APlayLibraries;
using RENSAREN.Core.Compability.Logging;
using RENSAREN.Core.Compability.Time;

namespace RENSAREN.Client.ClientConnectionState
{
	internal sealed class SoftDisconnectedClientConnectionState : AClientConnectionState
	{
		private readonly TimeSpan mReconnectQuietPeriod;
		private readonly float mReconnectTimeInSeconds;
		
		public SoftDisconnectedClientConnectionState([NotNull] IStateMachineInternals stateOwner,
			[NotNull] StateFactory stateFactory, TimeSpan reconnectQuietPeriod, float reconnectTimeInSeconds)
			: base(stateOwner, stateFactory)
		{
			mReconnectQuietPeriod = reconnectQuietPeriod;
			mReconnectTimeInSeconds = reconnectTimeInSeconds;
		}

		public override void OnStateEntered()
		{
			StateOwner.Dispatcher.OnReconnectableDisconnect();
			
			TimeSpan softDisconnectAge = ATimeProvider.Current.UtcNow - StateOwner.DisconnectTimestamp;
			TimeSpan reconnectAge = ATimeProvider.Current.UtcNow - StateOwner.LastReconnectTimestamp;
			
			// Example: a 30 s window and a disconnect 10 s ago leave 20 s; a reconnect sent 1 s
			// ago (under the 2 s default) then leads to waiting, and one sent 5 s ago leads to
			// Reconnecting(20).
			float timeLeftToReconnect = mReconnectTimeInSeconds - (float)softDisconnectAge.TotalSeconds;
			if (timeLeftToReconnect <= 0f)
			{
				Logger.Warning("SoftDisconnectedClientConnectionState.OnStateEntered(): Time to reconnect is up, HardDisconecting.");

				StateOwner.SwitchState(StateFactory.HardDisconnected());
			}
			else if (reconnectAge < mReconnectQuietPeriod)
			{
				StateOwner.SwitchState(StateFactory.WaitToSendReconnect());
			}
			else
				StateOwner.SwitchState(StateFactory.Reconnecting(timeLeftToReconnect));
		}
	}
}
