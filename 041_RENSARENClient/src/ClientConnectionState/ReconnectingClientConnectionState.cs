/*
 * Counts down the remaining reconnect window while a reconnect request runs: entry registers the
 * state for updates and asks the owner to reconnect. A reconnect notifies the dispatcher and
 * returns to the connected state, while a failure goes back to soft disconnection, which
 * recomputes the time left.
 */
using RENSAREN.Client.Interfaces.APlayLibraries;
using RENSAREN.Core.Compability.Interfaces.Time;
using RENSAREN.Core.Compability.Interfaces.Timing;
using RENSAREN.Core.Compability.Logging;

namespace RENSAREN.Client.ClientConnectionState
{
	internal sealed class ReconnectingClientConnectionState : AClientConnectionState, IUpdatableSystem
	{ 
		private readonly IUpdateDispatcher mUpdateDispatcher;

		private float mTimeLeftToReconnect;
	    /// <summary>
	    /// Set on entry so the first update after registration is skipped and not counted against
	    /// the window.
	    /// </summary>
	    private bool mSkippedFirstUpdate;

		public ReconnectingClientConnectionState(IStateMachineInternals stateOwner, StateFactory stateFactory, IUpdateDispatcher updateDispatcher, float timeLeftToReconnect)
			: base(stateOwner, stateFactory)
		{
			mUpdateDispatcher = updateDispatcher;
			mTimeLeftToReconnect = timeLeftToReconnect;
		}

		public override void OnConnectionFailed()
		{
			StateOwner.SwitchState(StateFactory.SoftDisconnected());
		}

		public override void OnReconnected()
		{
			StateOwner.Dispatcher.OnReconnect();
			StateOwner.SwitchState(StateFactory.Connected());
		}

		public override void OnStateEntered()
		{
			mUpdateDispatcher.Register(this);
		    mSkippedFirstUpdate = false;
			StateOwner.CallReconnect();
		}

		public override void OnStateExited()
		{
			mUpdateDispatcher.Unregister(this);
			Logger.Info("Unregister reconnecting");
		}

		/// <summary>
		/// Example: 1.5 s left and a fixed step of 0.5 s give 1.0, 0.5 and 0.0 over three counted
		/// updates, and the third switches to hard disconnection; a window at or below zero
		/// switches on the first counted update.
		/// </summary>
		public void Update(IDeltaTime delta)
		{
		    if (!mSkippedFirstUpdate)
		    {
		        mSkippedFirstUpdate = true;
		        return;
		    }

		    if (mTimeLeftToReconnect > 0f)
			{
				mTimeLeftToReconnect -= delta.FixedDeltaTime;
			}

			if (mTimeLeftToReconnect <= 0f)
			{
				Logger.Warning("ReconnectingClientConnectionState.Update(): Time to reconnect is up, HardDisconecting.");

				StateOwner.SwitchState(StateFactory.HardDisconnected());
				mUpdateDispatcher.Unregister(this);
                mSkippedFirstUpdate = false;
            }
		}
	}
}
