/*
 * Decides what a participant would hit on its next step: it adds the velocity direction to the
 * participant's position and returns a collision-type object for the first case that matches that
 * cell. The checks run in a fixed order: off the grid, cover, stopper tile, stationary agent,
 * target-removing tile, moveable agent, and otherwise no collision. That order sets precedence, so
 * a cell with cover is reported as cover even if an agent stands on it.
 */
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Locomotion;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Map;

namespace RENSAREN.ServerClientCommons.Gameworld.Locomotion
{
    public class ForcedMovementSimulationCollisionDetector : IForcedMovementSimulationCollisionDetector
    {
        private readonly IRuntimeGrid mRuntimeGrid;

        private readonly MoveableAgents mMoveableAgents;

        private readonly StationaryAgents mStationaryAgents;

        private readonly IntVector2D mTargetPosition;

        public ForcedMovementSimulationCollisionDetector(IRuntimeGrid runtimeGrid, MoveableAgents moveableAgents, StationaryAgents stationaryAgents, IntVector2D targetPosition)
        {
            mTargetPosition = targetPosition;
            mRuntimeGrid = runtimeGrid;
            mMoveableAgents = moveableAgents;
            mStationaryAgents = stationaryAgents;
        }

        public IForcedMovementCollisionType DetermineCollisionType(IForcedMovementSimulationEnvironment simulationEnvironment, ISimulationParticipant simulationParticipant, Velocity velocity)
        {
            var movedAgentGridPosition = simulationParticipant.GridPosition + velocity.Direction;
            // Must come first, because every later check indexes the grid at this position.
            if (!mRuntimeGrid.IsPositionOnGrid(movedAgentGridPosition))
                return new ForcedMovementCollisionTypeOutOfGrid(simulationEnvironment, simulationParticipant);

            if (mRuntimeGrid[movedAgentGridPosition].HasCover)
                return new ForcedMovementCollisionTypeCover(simulationEnvironment, simulationParticipant);

            if (mRuntimeGrid[movedAgentGridPosition].HasAnyTileStatusEffectMatchingAny(TileStatusEffectProperties.IsStopper))
            {
                // The agent standing on the stopper tile may be null here. It is passed along with
                // the agents from CheckForAdequatAgents and the target position, which no other
                // branch uses.
                var otherMovedAgent = mMoveableAgents.CheckForCollision(movedAgentGridPosition);
                var evaluableMovedAgents = mMoveableAgents.CheckForAdequatAgents(movedAgentGridPosition);
                return new ForcedMovementCollisionTypeStopper(simulationEnvironment, simulationParticipant, otherMovedAgent, evaluableMovedAgents, mTargetPosition);
            }

            var stationaryAgent = mStationaryAgents.CheckForCollision(movedAgentGridPosition);
            if (stationaryAgent != null)
                return new ForcedMovementCollisionTypeStationaryAgent(simulationEnvironment, simulationParticipant, stationaryAgent);

            // Checked only after stationary agents, so a core standing on such a tile is reported
            // as a core collision instead.
            if (mRuntimeGrid[movedAgentGridPosition].HasAnyTileStatusEffectMatchingAny(TileStatusEffectProperties.RemovesTarget))
                return new ForcedMovementCollisionTypeRemovingTile(simulationEnvironment, simulationParticipant);

            var movedAgent = mMoveableAgents.CheckForCollision(movedAgentGridPosition);
            if (movedAgent != null)
                return new ForcedMovementCollisionTypeMoveableAgent(simulationEnvironment, simulationParticipant, movedAgent);

            return new ForcedMovementCollisionTypeNoCollision(simulationEnvironment, simulationParticipant);
        }
    }
}
