/*
 * Declares three views of the client connection lifecycle. The disposable state machine exposes
 * the current connection. The dispatcher raises connect, soft-disconnect, reconnect and
 * hard-disconnect events and pauses or resumes the heartbeat. The observer receives matching
 * callbacks.
 */
using System;
using RENSAREN.Client.Interfaces.APlayLibraries;
using RENSAREN.Core.Compability.Interfaces.Communication;

namespace RENSAREN.Client.Interfaces.ClientConnectionState
{
    public interface IClientConnectionStateMachine : IDisposable
    {
        IGameClientConnection GameClientConnection { get; }
    }

    public interface IClientConnectionStateDispatcher
    {
        event Action OnConnected;
        /// <summary>
        /// Soft disconnects and reconnects carry a float value; connect and hard disconnect carry
        /// none.
        /// </summary>
        event Action<float> OnSoftDisconnected;
        event Action<float> OnReconnected;
        event Action OnHardDisconnected;

        float ReconnectTimeInSeconds { get; }
        IHeartBeatMonitor HeartBeatMonitor { get; }

        void PauseHeartBeat();
        void ResetAndResumeHeartBeat();
    }

    public interface IClientConnectionStateMachineObserver
    {
        void OnConnected(IGameClientConnection gameClientConnection);
        void OnReconnectableDisconnect();
        void OnReconnect();
        void OnPermanentDisconnect(string disconnectMessage);
        /// <summary>
        /// Unlike the other observer callbacks, this one returns a bool to its caller.
        /// </summary>
        bool TryConnectFallback();
    }
}
