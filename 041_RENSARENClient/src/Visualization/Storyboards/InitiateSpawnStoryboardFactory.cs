/*
 * Builds the visualization sequence that opens a spawn phase. First the camera moves to a small
 * box one cell in front of the spawning core, then the turn timer starts, and then the entity
 * manager begins the next turn. Only when the spawn candidates belong to the local player does the
 * queue go on to enable selection, hand the candidates to it and trigger the predefined commands.
 */
using RENSAREN.Client.Interfaces.Visualization;
using RENSAREN.Client.Interfaces.Visualization.Storyboards;
using RENSAREN.Client.Interfaces.Visualization.Storyboards.VisualizationProcessing;
using RENSAREN.Client.Visualization.Storyboards.VisualizationProcessing;
using RENSAREN.Client.Visualization.Storyboards.VisualizationProcessing.VisualizationItems;
using RENSAREN.Core.Compability.Math;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Turnbased;
using RENSAREN.UnityCommons.Interfaces.Visualization;
using RENSAREN.UnityCommons.Interfaces.Visualization.Camera;
using UnityEngine;

namespace RENSAREN.Client.Visualization.Storyboards
{
    using IScene = RENSAREN.Client.Interfaces.Visualization.IScene;
    public class InitiateSpawnStoryboardFactory
    {
        private readonly IScene mScene;
        private readonly IMoveToTargetModule mMoveToTargetModule;

        public InitiateSpawnStoryboardFactory(IScene scene, IMoveToTargetModule moveToTargetModule)
        {
            mScene = scene;
            mMoveToTargetModule = moveToTargetModule;
        }

        public IVisualizationItem CreateStoryboard(CharacterSpawnCandidates spawnCandidates, IPredefinedCommands predefinedCommands)
        {
            // The core lookup and its bounds are computed now, when the storyboard is built,
            // whereas the lambdas read the scene only when their step runs. StartTimer is told
            // whether the candidates belong to the local player.
            var storyboard =
                new VisualizationQueue()
                    .Then(new MoveCameraToAgentVisualizationItem(
                              GetSpawnPositionBounds(mScene.VisualEntityManager[spawnCandidates.CoreId]),
                              mMoveToTargetModule, 1f)).
                    ThenDo(() => mScene.StartTimer(mScene.MatchesPlayer(spawnCandidates.PlayerId))).
                    ThenDo(mScene.VisualEntityManager.StartNextTurn);
            // For another player the storyboard ends once the next turn starts, so selection is
            // neither enabled nor given the candidates.
            if (!mScene.MatchesPlayer(spawnCandidates.PlayerId)) return storyboard;

            return storyboard.
                ThenDo(() => mScene.Selection.Enable()).
                ThenDo(() => mScene.Selection.InitiateSpawn(spawnCandidates)).
                ThenDo(predefinedCommands.Trigger);
        }

        /// <summary>
        /// Converts the core's world position to its grid cell, adds the clipped look direction as
        /// a cell offset and maps that cell back to world space. The result is a box 0.1 units on
        /// each side, centred on that point, which the camera item moves to.
        /// </summary>
        private Bounds GetSpawnPositionBounds(Interfaces.Visualization.Agents.IVisualEntity core)
        {
            var gridPosition = mScene.GridCoordinateMapper.MapToCellCoordinates(core.WorldPosition);
            var direction = core.LookDirection.ToIntVector2D().ClipAxis(1);
            var targetGridPosition = mScene.GridCoordinateMapper.MapToWorldCoordinates(gridPosition + direction);
            return new Bounds(targetGridPosition.ToVector3(), Vector3.one * 0.1f);
        }

        private void hit()
        {
            mScene.Selection.Enable();
        }
    }
}
