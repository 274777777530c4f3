using System;

using RENSAREN.Client.Interfaces.APlayLibraries;

using RENSAREN.Core.Compability.Interfaces.Communication;
using RENSAREN.Core.Compability.Interfaces.Timing;

namespace RENSAREN.Client.Interfaces.APlayIntegration
{
    /// <summary>
    /// A generic interface for all APlay clients - sessions, game clients, etc.
    /// </summary>
    /// <typeparam name="TClientCommunicationObject">The main, client-maintained communication object of the client.</typeparam>
    public interface IJalroRix<TClientCommunicationObject> : IDisconnectableClient, IClientImpl, IUpdatableSystem
    {
        /// <summary>
        /// Raised with the communication object once a connection is made.
        /// </summary>
        event Action<TClientCommunicationObject> OnConnected;

        /// <summary>
        /// When switching connection, the connected client needs to get resubscribed to the events.
        /// </summary>
        event Action<TClientCommunicationObject> OnConnectionSwitched;
        /// <summary>
        /// Raised after a reconnect succeeds.
        /// </summary>
        event Action OnReconnected;
        event Action OnDisconnected;
        event Action OnConnectionFailed;
        /// <summary>
        /// Raised with the rejection reason from the server.
        /// </summary>
        event Action<string> OnConnectionRejected;
    }
}
