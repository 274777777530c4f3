/*
 * Builds a fresh state object for each transition, passing the owner, itself and the settings
 * fixed at construction, so states keep no links to one another beyond this factory. The reconnect
 * window goes to soft disconnection, the update dispatcher and initial timeout to the timed
 * states, and the gameplay version and owner-as-dispatcher to the first-connection check.
 * ReconnectQuietPeriod is static and settable, so a change applies to every factory for states
 * built afterward.
 */
using System;
using RENSAREN.Client.Interfaces.APlayLibraries;
using RENSAREN.Client.Interfaces.ClientConnectionState;
using RENSAREN.Core.Compability.Interfaces.Timing;

namespace RENSAREN.Client.ClientConnectionState
{
    public sealed class StateFactory
    {
		private readonly IStateMachineInternals mStateOwner;
		private readonly float mReconnectTimeInSeconds;
		private readonly IUpdateDispatcher mUpdateDispatcher;
		private readonly float mInitialConnectTimeoutInSeconds;
	    private readonly IClientConnectionStateDispatcher mDispatcher;
	    private readonly string mGameplayVersion;

		/// <summary>
		/// Minimum gap between reconnect requests; it defaults to 2 seconds and is read both by
		/// SoftDisconnectedClientConnectionState and by the waiting state.
		/// </summary>
		public static TimeSpan ReconnectQuietPeriod { get; set; }
        static StateFactory()
        {
            ReconnectQuietPeriod = TimeSpan.FromSeconds(2.0);
        }

        public StateFactory(IStateMachineInternals stateOwner, float reconnectTimeInSeconds, IUpdateDispatcher updateDispatcher, float initialConnectTimeoutInSeconds, IClientConnectionStateDispatcher dispatcher, string gameplayVersion)
		{
			mStateOwner = stateOwner;
			mReconnectTimeInSeconds = reconnectTimeInSeconds;
			mUpdateDispatcher = updateDispatcher;
			mInitialConnectTimeoutInSeconds = initialConnectTimeoutInSeconds;
		    mDispatcher = dispatcher;
		    mGameplayVersion = gameplayVersion;
		}

		public AClientConnectionState Initial()
		{
			return new InitialClientConnectionState(mStateOwner, this, mUpdateDispatcher, mInitialConnectTimeoutInSeconds);
		}

		public AClientConnectionState FirstConnection(IGameClientConnection clientCommunicationObject)
		{
			return new FirstConnectionClientConnectionState(mStateOwner, this, clientCommunicationObject, mDispatcher, mGameplayVersion);
		}

		public AClientConnectionState Connected()
		{
			return new ConnectedClientConnectionState(mStateOwner, this);
		}

		public AClientConnectionState SoftDisconnected()
		{
            return new SoftDisconnectedClientConnectionState(mStateOwner, this, ReconnectQuietPeriod, mReconnectTimeInSeconds);
        }

		public AClientConnectionState Reconnecting(float timeLeftToReconnect)
		{
			return new ReconnectingClientConnectionState(mStateOwner, this, mUpdateDispatcher, timeLeftToReconnect);
		}

		/// <summary>
		/// Overload with a reason; the reason decides which localized message
		/// HardDisconnectedClientConnectionState shows.
		/// </summary>
		public AClientConnectionState HardDisconnected(string message)
		{
			return new HardDisconnectedClientConnectionState(mStateOwner, this, message);
		}

		public AClientConnectionState FallbackConnect()
		{
			return new FallbackConnectionState(mStateOwner, this, mUpdateDispatcher, mInitialConnectTimeoutInSeconds);
		}
        
        /// <summary>
        /// Reason-less overload, used when the reconnect window expires; the empty reason selects
        /// the connection-lost message.
        /// </summary>
        public AClientConnectionState HardDisconnected()
        {
            return new HardDisconnectedClientConnectionState(mStateOwner, this);
        }

		public AClientConnectionState WaitToSendReconnect()
		{
			return new WaitingToSendReconnectConnectionState(mStateOwner, this, mUpdateDispatcher, ReconnectQuietPeriod);
		}
    }

}
