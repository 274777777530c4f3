using TormeTo.Logging;

using RENSAREN.Client.Interfaces.Events;

using System;

namespace RENSAREN.Client.Interfaces.APlayLibraries
{
    /// <summary>
    /// Public interface of the user-compiled facade class. Needs to be implemented by the user-compiled facade class.
    /// </summary>
    public interface IGameClientConnectionEvents : IAnClientConnectionEvents
    {
        /// <summary>
        /// Received after login, with both communication objects, meta gameplay data and server
        /// time.
        /// </summary>
        void onWelcome(IAccountCommunicationObject AccountCommunicationObject__, IMetaGameplayCommunicationObject MetaGameplayCommunicationObject__, string MetaGameplayData__, DateTime ServerTime__);
        /// <summary>
        /// The server rejected the login request.
        /// </summary>
        void onRejectLogin();
        /// <summary>
        /// Heartbeat from the server; SendHeartBeatToServer is the outgoing one.
        /// </summary>
        void onSendHeartBeatToClient();
        /// <summary>
        /// Carries fresh server time after RequestTimeResync.
        /// </summary>
        void onResyncTime(DateTime serverTime__);
    }
}
