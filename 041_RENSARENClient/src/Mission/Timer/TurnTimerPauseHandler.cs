using System;
using RENSAREN.Client.Interfaces.ClientConnectionState;
using RENSAREN.Client.Interfaces.Mission;
using RENSAREN.Client.Interfaces.Mission.Timer;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;

namespace RENSAREN.Client.Mission.Timer
{
    using IMissionInstance = RENSAREN.Client.Interfaces.Mission.IMissionInstance;
    /// <summary>
    /// Pauses the turn timer while this client has lost its connection and while another player
    /// tries to reconnect to the mission, and resumes it when they are back. Each cause pauses
    /// under its own reason, so one cause ending does not resume the timer held by the other. It
    /// lets go of all events when the mission asks to shut down.
    /// </summary>
    public class TurnTimerPauseHandler : ITurnPauseHandler
    {
        private const string DISCONNECTED_PAUSE_REASON = "disconnected";
        private const string RECONNECTING_PLAYER_PAUSE_REASON = "player reconnecting";

        private readonly IGameworldController mGameworldController;
        private readonly IClientConnectionStateDispatcher mConnectionStateDispatcher;
        private readonly IMissionInstance mMission;
        private readonly ITurnTimer mTurnTimer;
        private readonly ulong mPlayerID;

        public TurnTimerPauseHandler(IGameworldController gameworldController, IClientConnectionStateDispatcher connectionStateDispatcher, IMissionInstance mission, ITurnTimer turnTimer, ulong playerID)
        {
            mGameworldController = gameworldController;
            mConnectionStateDispatcher = connectionStateDispatcher;
            mMission = mission;
            mTurnTimer = turnTimer;
            mPlayerID = playerID;

            mConnectionStateDispatcher.OnSoftDisconnected += OnSoftDisconnected;
            mConnectionStateDispatcher.OnReconnected += OnReconnected;
            mGameworldController.OnPlayerTryingToReconnect += OnPlayerTryingToReconnect;
            mGameworldController.OnPlayerReconnected += OnPlayerReconnected;
            mMission.OnShutdownRequest += OnShutdownRequest;
        }

        private void OnSoftDisconnected(float time)
        {
            mTurnTimer.Pause(DISCONNECTED_PAUSE_REASON);
        }

        private void OnReconnected(float time)
        {
            mTurnTimer.Resume(DISCONNECTED_PAUSE_REASON);
        }

        private void OnPlayerTryingToReconnect(object sender, PlayerTryingToReconnectMissionEventArgs e)
        {
            // This client's own reconnect is covered by the connection state.
            if (e.PlayerId == mPlayerID)
                return;
            mTurnTimer.Pause(RECONNECTING_PLAYER_PAUSE_REASON);
        }

        private void OnPlayerReconnected(object sender, PlayerReconnectedMissionEventArgs e)
        {
            if (e.PlayerId == mPlayerID)
                return;
            mTurnTimer.Resume(RECONNECTING_PLAYER_PAUSE_REASON);
        }

        private void OnShutdownRequest(object sender, EventArgs e)
        {
            mConnectionStateDispatcher.OnSoftDisconnected -= OnSoftDisconnected;
            mConnectionStateDispatcher.OnReconnected -= OnReconnected;
            mGameworldController.OnPlayerTryingToReconnect -= OnPlayerTryingToReconnect;
            mGameworldController.OnPlayerReconnected -= OnPlayerReconnected;
            mMission.OnShutdownRequest -= OnShutdownRequest;
        }
    }
}
