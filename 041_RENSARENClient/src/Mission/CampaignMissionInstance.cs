using System;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Communication;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay;
using RENSAREN.Client.Visualization;
using RENSAREN.Client.Visualization.Picker;
using RENSAREN.UnityCommons.Audio;

namespace RENSAREN.Client.Mission
{
    /// <summary>
    /// The campaign game's running mission: it holds the gameworld controller and command link of
    /// one level and the visual services set up for it. Leaving the mission goes through the
    /// command link, so every client of a multiplayer game sees it; once the gameworld has let the
    /// players go the mission disposes itself. The online client's mission is MissionInstance.
    /// </summary>
    public class CampaignMissionInstance : IMissionInstance
    {
        private readonly IGameworldController mGameworldController;
        private readonly IMissionResourceManager mResourceManager;
        private bool mDisposed;

        public CampaignMissionInstance(IGameworldController gameworldController, IGameworldCommunicationTarget gameworldCommunicationTarget,
            IRuntimeLevel level, IMissionResourceManager resourceManager)
        {
            mGameworldController = gameworldController;
            GameworldCommunicationTarget = gameworldCommunicationTarget;
            Level = level;
            mResourceManager = resourceManager;
            FieldOfViewVisualizations = new CombinedFieldOfViewVisualization();
            // Until the mission has ended, leaving it counts as an abort.
            MissionOutcome = MissionOutcome.Abort;
            mGameworldController.SetLeaveMissionCallback(Dispose);
        }

        public MissionOutcome MissionOutcome { get; private set; }
        public IVisualizationManager VisualizationManager { get; set; }
        public IRuntimeLevel Level { get; }
        public IGameworldInstance GameworldInstance => mGameworldController.Gameworld;
        public IGameworldCommunicationTarget GameworldCommunicationTarget { get; }
        public IInteractionServices InteractionServices { get; set; }
        public IFieldOfViewVisualizations FieldOfViewVisualizations { get; }
        public IBattleAudioManager AudioManager { get; set; }

        /// <summary>
        /// The mission is started by the build, but its first round only once the client is ready.
        /// </summary>
        public void ClientWantsToStart()
        {
            mGameworldController.StartFirstRound();
        }

        public void LeaveMission(MissionOutcome outcome)
        {
            MissionOutcome = outcome;
            GameworldCommunicationTarget.LeaveMission(new[] { GameworldCommunicationTarget.PlayerID });
        }

        public void AddDisposableResource(IDisposable disposableResource)
        {
            mResourceManager.Add(disposableResource);
        }

        public void OnMissionEnd(bool hasWon)
        {
            MissionOutcome = hasWon ? MissionOutcome.Victory : MissionOutcome.Defeat;
            InteractionServices?.Selection.OnMissionEnd();
        }

        /// <summary>
        /// Runs once, however often it is called: the controller disposes the mission it replaces,
        /// which may have disposed itself when it was left.
        /// </summary>
        public void Dispose()
        {
            if (mDisposed)
                return;

            mDisposed = true;
            GameworldCommunicationTarget.Stop();
            InteractionServices?.Dispose();
            VisualizationManager?.Dispose();
            // The resources go last-in first-out, the gameworld controller added first goes last.
            mResourceManager.Dispose();
        }
    }
}
