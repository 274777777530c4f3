/*
 * Represents one running mission: its outcome, level, gameworld, communication target and
 * field-of-view visuals, with settable visualization, interaction and audio services. It is
 * disposable, and further disposable resources can be attached with AddDisposableResource.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Communication;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay;
using RENSAREN.Client.Visualization;
using RENSAREN.Client.Visualization.Picker;
using RENSAREN.UnityCommons.Audio;
using System;

namespace RENSAREN.Client.Mission
{
    public interface IMissionInstance : IDisposable
    {
        MissionOutcome MissionOutcome { get; }
        IVisualizationManager VisualizationManager { get; set; }
        IRuntimeLevel Level { get; }
        IGameworldInstance GameworldInstance { get;}
        IGameworldCommunicationTarget GameworldCommunicationTarget { get; }
        IInteractionServices InteractionServices { get; set; }
        IFieldOfViewVisualizations FieldOfViewVisualizations { get; }
        IBattleAudioManager AudioManager { get; set; }

        void ClientWantsToStart();
        void LeaveMission(MissionOutcome abort);
        void AddDisposableResource( IDisposable disposableResource );
        /// <summary>
        /// Receives whether the mission was won.
        /// </summary>
        void OnMissionEnd( bool hasWon );
    }
}
