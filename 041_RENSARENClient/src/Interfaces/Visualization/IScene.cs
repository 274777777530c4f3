/*
 * Extends the timeline scene with match control for the visualization: agent selection, player
 * ownership checks, the turn timer and its tick event, and access to the entity manager,
 * selection, grid coordinate mapper and tile manager.
 */
using RENSAREN.Client.Interfaces.Mission.Timer;
using RENSAREN.Client.Interfaces.Visualization.Agents;
using RENSAREN.Client.Interfaces.Visualization.Tiles;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Map;
using RENSAREN.UnityCommons.Interfaces.Visualization;
using System;

namespace RENSAREN.Client.Interfaces.Visualization
{
    public interface IScene : ITimelineScene {
        bool MatchesPlayer(ulong playerId);
        event EventHandler<TurnTimerEventArgs> OnTurnTimerTick;
        void SelectAgent(IVisualEntity newSelectedCharacter);
        void DeselectAgent();
        bool IsEntityControlledByPlayer(IVisualEntity character);
        IVisualEntityManager VisualEntityManager { get; }
        ISelection Selection { get; }
        IGridCoordinateMapper GridCoordinateMapper { get; }
        IVisualTileManager TileManager { get; }
        bool IsSelectedAgentControlledByPlayer { get; }
        /// <summary>
        /// StartTimer takes a flag for whether the turn matches the player; StopTimer, PauseTimer
        /// and ResumeTimer control the timer after that.
        /// </summary>
        void StartTimer(bool matchesPlayer);
        void StopTimer();
        void PauseTimer();
        void ResumeTimer();
        bool IsEntityACore(IVisualEntity visualEntity);
        bool IsOwnPlayer(ulong playerId);
    }
}
