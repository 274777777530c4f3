/*
 * Handles events while the client is connected: a disconnect moves it to a soft-disconnected
 * state, and a rejection moves it to a hard-disconnected state carrying the reason, each stamping
 * the UTC time.
 */
using RENSAREN.Core.Compability.Time;

namespace RENSAREN.Client.ClientConnectionState
{
    internal sealed class ConnectedClientConnectionState : AClientConnectionState
    {
        public ConnectedClientConnectionState(IStateMachineInternals stateOwner, StateFactory stateFactory) : base(stateOwner, stateFactory) {}

        public override void OnDisconnect()
        {
            // Unlike a rejection, a plain disconnect raises the soft-disconnect notification
            // before switching.
            StateOwner.CallSoftDisconnected();
            StateOwner.DisconnectTimestamp = ATimeProvider.Current.UtcNow;
            StateOwner.SwitchState(StateFactory.SoftDisconnected());
        }

        public override void OnConnectionRejected(string reason)
        {
            StateOwner.DisconnectTimestamp = ATimeProvider.Current.UtcNow;
            StateOwner.SwitchState(StateFactory.HardDisconnected(reason));
        }

        public override bool IsConnected => true;
    }
}
