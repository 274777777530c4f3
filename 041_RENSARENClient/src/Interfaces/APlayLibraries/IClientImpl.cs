using TormeTo.Logging;

using System;

namespace RENSAREN.Client.Interfaces.APlayLibraries
{
    /// <summary>
    /// Public facade for the generated IClientImpl
    /// </summary>
    public interface IClientImpl
    {
        // public methods of the generated IClientImpl
        string GetVersionString();
        /// <summary>
        /// Start connects directly; StartBalanced goes through a balanced address.
        /// </summary>
        void Start(string address);
        void StartBalanced(string address);
        /// <summary>
        /// Moves an open connection to another address; SwitchBalancedCloud does the same through a
        /// balanced address.
        /// </summary>
        void SwitchCloud(string address);
        void Reconnect();
        void SwitchBalancedCloud(string address);
        void EnableEventQueue(bool enable);
        void Stop();
        /// <summary>
        /// Fires a queued event, used together with EnableEventQueue.
        /// </summary>
        bool FireEvent();
        /// <summary>
        /// Time synced with the server.
        /// </summary>
        DateTime GetSyncedTime();
        void SetExternLogger(IExternLogger logger);
    }
}
