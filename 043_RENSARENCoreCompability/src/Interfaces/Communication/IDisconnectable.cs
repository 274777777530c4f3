/*
 * Declares three connection contracts: a client told of soft and hard disconnects and of
 * reconnection, a heartbeat sender exposing an OnReceivedHeartBeat event, and a monitor driven by
 * Update that can be paused and then reset and resumed.
 */
using System;

namespace RENSAREN.Core.Compability.Interfaces.Communication
{
    public interface IDisconnectableClient
    {
        void SoftDisconnect();
        void HardDisconnect();
        void Reconnected();
    }

    public interface IHeartBeatCommunicator
    {
        void SendHeartBeat();

        event Action OnReceivedHeartBeat;
    }

    public interface IHeartBeatMonitor
    {
        void Update();
        void Pause();
        void ResetAndResume();

        bool IsPaused { get; }
    }
} 
