using TormeTo.Logging;

using RENSAREN.Client.Interfaces.Events;


namespace RENSAREN.Client.Interfaces.APlayLibraries
{
    /// <summary>
    /// Public interface of the user-compiled facade class. Needs to be implemented by the user-compiled facade class.
    /// </summary>
    public interface IClientEvents
    {
        /// <summary>
        /// Handlers for the client connection lifecycle; the connect and switch handlers receive
        /// the connection object.
        /// </summary>
        void onConnect(IGameClientConnection clientObject);
        void onConnectionSwitch(IGameClientConnection clientObject);
        void onReconnect();
        void onDisconnect();
        void onConnectionFailed();
        /// <summary>
        /// Gets the reason the connection was rejected.
        /// </summary>
        void onConnectionRejected(string reason);
    }
}
