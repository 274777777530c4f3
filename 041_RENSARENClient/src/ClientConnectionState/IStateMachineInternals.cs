using System;

using RENSAREN.Client.Interfaces.APlayLibraries;

namespace RENSAREN.Client.ClientConnectionState
{
    /// <summary>
    /// Operations the connection states use to switch state, request reconnects and disconnects,
    /// and track their timestamps.
    /// </summary>
    public interface IStateMachineInternals
    {
        /// <summary>
        /// Switches the state machine to a new state.
        /// </summary>
        void SwitchState(AClientConnectionState newState);

        /// <summary>
        /// Sets the actual client so that it can be later resetted when disconnected.
        /// </summary>
        void SetGameClientConnection(IGameClientConnection gameClientConnection);

        /// <summary>
        /// Requests the reconnect. The reconnect is handled by a ClientCommand and will be handled in
        /// next game loop iteration.
        /// </summary>
        void CallReconnect();

        /// <summary>
        /// Keeps track of the last time we tried to reconnect.
        /// </summary>
        DateTime LastReconnectTimestamp { get; }

        /// <summary>
        /// Keeps track of the last time we lost the connection.
        /// </summary>
        DateTime DisconnectTimestamp { get; set; }

        /// <summary>
        /// Gets state machine dispatcher.
        /// </summary>
        StateMachineDispatcher Dispatcher { get; }

        /// <summary>
        /// Requests hard disconnect.
        /// </summary>
        void CallHardDisconnect();

        /// <summary>
        /// Requests soft disconnect (client loses network for a while or runs in background).
        /// </summary>
        void CallSoftDisconnected();
    }
}
