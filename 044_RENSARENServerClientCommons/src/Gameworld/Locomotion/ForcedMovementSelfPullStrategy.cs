/*
 * Sets up a simulation in which the actor pulls itself toward a target. It finds the shortest
 * offset from the actor's cell to any cell the target blocks and caps the force so the actor stops
 * short of the target. It then builds one environment in which only the actor is the moving
 * participant. Every other character agent counts as a moveable obstacle and every core as a
 * stationary one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.Core.Compability.Math;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Locomotion;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Map;

namespace RENSAREN.ServerClientCommons.Gameworld.Locomotion
{
    public class ForcedMovementSelfPullStrategy :IForcedMovementSimulationStrategy
    {
        public IEnumerable<IForcedMovementSimulationEnvironment> SimulationEnvironments
        {
            get; 
            private set;
        }

        /// <summary>
        /// Seed for the Aggregate in GetShortestDirectionToTarget; a blocked cell's offset replaces
        /// it when it is shorter, and it is returned unchanged if the target blocks no cells.
        /// </summary>
        private static readonly IntVector2D sStartDirection = new IntVector2D(2000, 2000);

        public ForcedMovementSelfPullStrategy(IEntitySystem entitySystem, IRuntimeGrid runtimeGrid, int actorId, int targetId, int force)
        {
            var actor = entitySystem[actorId];
            var target = entitySystem[targetId];
            var actorPositionComponent = entitySystem.GetComponent<IPositionComponent>(actor);
            var targetPositionComponent = entitySystem.GetComponent<IPositionComponent>(target);

            var direction = GetShortestDirectionToTarget(actorPositionComponent, targetPositionComponent);
            // For an offset of (4, 0) and force 6, Abs is 4 and the force becomes min(3, 6) = 3;
            // the cast truncates any fractional length.
            var shortendedForce = Math.Min((int)direction.Abs() - 1, force); // only move next to the target

            var normalizedDirection = direction.ClipAxis(1);

            var moveableAgent = new MoveableAgent(actorId, actorPositionComponent.GridPosition);

            // The actor is left out so it is not treated as an obstacle to itself; every other
            // character agent is recorded at its current grid position.
            var allAgents = entitySystem.GetAgentsWithComponent<CharacterAgentComponent>().Where(a => a.Id != actorId).Select(a => new MoveableAgent(a.Id, entitySystem.GetComponent<IPositionComponent>(entitySystem[a.Id]).GridPosition)).ToList();
            var allCores = entitySystem.GetAgentsWithComponent<CoreComponent>().Select(a => new StationaryAgent(a.Id, entitySystem.GetComponent<IPositionComponent>(entitySystem[a.Id]).BlockedGridPositions)).ToList();
            // The target's own grid position is given to the detector, which passes it on only to
            // stopper collisions.
            var detectorMover = new ForcedMovementSimulationCollisionDetector(runtimeGrid, new MoveableAgents(allAgents), new StationaryAgents(allCores), targetPositionComponent.GridPosition);

            var simulationEnvironment = new ForcedMovementSimulationEnvironment(moveableAgent, new Velocity(normalizedDirection, shortendedForce), new InvolvedAgents(moveableAgent), detectorMover);
            SimulationEnvironments = new[] { simulationEnvironment };
        }

        private static IntVector2D GetShortestDirectionToTarget(IPositionComponent actorPositionComponent, IPositionComponent targetPositionComponent)
        {
            var actorPosition = actorPositionComponent.GridPosition;
            return targetPositionComponent.BlockedGridPositions.Select(targetPosition => targetPosition - actorPosition).Aggregate(sStartDirection, GetShorterDirection);
        }

        private static IntVector2D GetShorterDirection(IntVector2D direction1, IntVector2D direction2)
        {
            // Ties go to direction2, so among equally short offsets the later blocked cell wins.
            return direction1.SquaredAbs() < direction2.SquaredAbs() ? direction1 : direction2;
        }
    }
}
