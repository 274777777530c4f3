using System;

namespace RENSAREN.Client.Interfaces.APlayLibraries.Containment
{
    /// <summary>
    /// Wraps the game client connection and reports rejected connection attempts.
    /// </summary>
    public interface IGameClientCommunicationAdapter
    {
        event EventHandler<Events.ConnectionRejectedEventArgs> OnConnectionRejected;

        /// <summary>
        /// this is used to get the contained object that handles the actual communication.
        /// </summary>
        IGameClientConnection ContainedObject { get; }

        /// <summary>
        /// Tries to login with a given login data.
        /// </summary>
        void Login(string sessionHash);

        /// <summary>
        /// Allows resynchronizing time with APlay
        /// </summary>
        void RequestTimeResync();
    }
}
