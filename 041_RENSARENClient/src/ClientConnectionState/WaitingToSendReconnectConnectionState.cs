/*
 * WaitingToSendReconnectConnectionState holds the client in a quiet period before reconnecting.
 * Entering the state registers it with the update dispatcher and loads the timer. Each Update
 * counts the timer down, and when it runs out the state switches to the soft-disconnected state.
 */
using System;
using RENSAREN.Core.Compability.Interfaces.Time;
using RENSAREN.Core.Compability.Interfaces.Timing;

namespace RENSAREN.Client.ClientConnectionState
{
    public class WaitingToSendReconnectConnectionState : AClientConnectionState, IUpdatableSystem
    {
        private readonly IUpdateDispatcher mUpdateDispatcher;
        private readonly TimeSpan mReconnectQuietPeriod;

        private float mTimeLeft;

        public WaitingToSendReconnectConnectionState(IStateMachineInternals stateOwner, StateFactory stateFactory, IUpdateDispatcher updateDispatcher, TimeSpan reconnectQuietPeriod) : base(stateOwner, stateFactory)
        {
            mUpdateDispatcher = updateDispatcher;
            mReconnectQuietPeriod = reconnectQuietPeriod;
        }

        public override void OnStateEntered()
        {
            mUpdateDispatcher.Register(this);
            // The period is taken in seconds as a float. For example, 2 seconds at a fixed delta
            // of 0.02 takes about 100 updates. A zero or negative period switches on the first
            // Update.
            mTimeLeft = (float)mReconnectQuietPeriod.TotalSeconds;
            base.OnStateEntered();
        }

        public override void OnStateExited()
        {
            // Unregistering here stops the Update calls once the state is left.
            mUpdateDispatcher.Unregister(this);
        }

        public void Update(IDeltaTime delta)
        {
            // The count always uses the fixed delta, whatever the frame delta is.
            mTimeLeft -= delta.FixedDeltaTime;

            // When the quiet period is over, soft disconnected works out the reconnect time left
            // from the disconnect timestamp and sends the next reconnect.
            if (mTimeLeft <= 0.0f)
            {
                StateOwner.SwitchState(StateFactory.SoftDisconnected());
            }
        }
    }
}
