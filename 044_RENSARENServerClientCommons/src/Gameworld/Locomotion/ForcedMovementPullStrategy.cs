/*
 * Sets up a single forced-movement simulation that drags a target agent toward the acting agent.
 * The target moves in steps along the clipped actor-minus-target offset, with the force capped so
 * it can stop beside the actor. Other characters are movable obstacles, and cores plus the actor
 * are stationary ones.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.Core.Compability.Math;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Locomotion;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Map;

namespace RENSAREN.ServerClientCommons.Gameworld.Locomotion {
  public class ForcedMovementPullStrategy : IForcedMovementSimulationStrategy {
    public IEnumerable<IForcedMovementSimulationEnvironment> SimulationEnvironments { get; private set; }

    public ForcedMovementPullStrategy(IEntitySystem entitySystem, IRuntimeGrid runtimeGrid, int actorId, int targetId, int force) {
      var actingAgent = entitySystem[actorId];
      var targetAgent = entitySystem[targetId];

      var actingPosition = entitySystem.GetComponent<IPositionComponent>(actingAgent);
      var targetPosition = entitySystem.GetComponent<IPositionComponent>(targetAgent);

      var distanceVector = actingPosition.GridPosition - targetPosition.GridPosition;
      // The force is at most one less than the truncated distance: a target 4 cells away pulled
      // with force 5 gets 3, and an adjacent target gets 0.
      var effectiveForce = Math.Min((int) distanceVector.Abs() - 1, force);
      var singleStepDistanceVector = distanceVector.ClipAxis(1);

      // Only the target moves; it is the single movable and involved agent of the simulation.
      var movableAgent = new MoveableAgent(targetId, targetPosition.GridPosition);

      var otherCharacterAgents = entitySystem.GetAgentsWithComponent<CharacterAgentComponent>()
        .Where(a => a.Id != targetId && a.Id != actorId)
        .Select(a => new MoveableAgent(a.Id, entitySystem.GetComponent<IPositionComponent>(entitySystem[a.Id]).GridPosition)).ToList();

      var otherCoreAgents = entitySystem.GetAgentsWithComponent<CoreComponent>()
        .Select(a => new StationaryAgent(a.Id, entitySystem.GetComponent<IPositionComponent>(entitySystem[a.Id]).BlockedGridPositions)).ToList();
      // The actor is added as a stationary obstacle, which is why it is also excluded from the
      // movable list above.
      otherCoreAgents.Add(new StationaryAgent(actingAgent.Id, actingPosition.BlockedGridPositions));

      var collisionDectector = new ForcedMovementSimulationCollisionDetector(runtimeGrid, new MoveableAgents(otherCharacterAgents), new StationaryAgents(otherCoreAgents), targetPosition.GridPosition);
      var simulationEnvironment = new ForcedMovementSimulationEnvironment(movableAgent, new Velocity(singleStepDistanceVector, effectiveForce), new InvolvedAgents(movableAgent), collisionDectector);

      SimulationEnvironments = new [] {simulationEnvironment};
    }
  }
}
