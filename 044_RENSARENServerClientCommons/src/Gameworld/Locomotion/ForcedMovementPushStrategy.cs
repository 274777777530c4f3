/*
 * Sets up a single forced-movement simulation that shoves a target agent away from the acting
 * agent with the full given force. Its step direction is the actor-to-target offset clipped with
 * ClipAxis(1), the reverse of the pull strategy's direction. Every other character, the actor
 * included, is a movable obstacle, and every core is a stationary one.
 */
using System.Collections.Generic;
using System.Linq;
using RENSAREN.Core.Compability.Math;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Locomotion;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Map;

namespace RENSAREN.ServerClientCommons.Gameworld.Locomotion {
  public class ForcedMovementPushStrategy : IForcedMovementSimulationStrategy {
    public IEnumerable<IForcedMovementSimulationEnvironment> SimulationEnvironments { get; private set; }

    public ForcedMovementPushStrategy(IEntitySystem entitySystem, IRuntimeGrid runtimeGrid, int actorId, int targetId, int force) {
      var actingAgent = entitySystem[actorId];
      var targetAgent = entitySystem[targetId];

      var actingPosition = entitySystem.GetComponent<IPositionComponent>(actingAgent);
      var targetPosition = entitySystem.GetComponent<IPositionComponent>(targetAgent);

      var singleStepDistanceVector = (targetPosition.GridPosition - actingPosition.GridPosition).ClipAxis(1);

      var movableAgent = new MoveableAgent(targetId, targetPosition.GridPosition);

      // Only the target is filtered out here, so unlike the pull case the actor stays among the
      // movable obstacles.
      var otherCharacterAgents = entitySystem.GetAgentsWithComponent<CharacterAgentComponent>()
        .Where(a => a.Id != targetId ).Select(a => new MoveableAgent(a.Id, entitySystem.GetComponent<IPositionComponent>(entitySystem[a.Id]).GridPosition)).ToList();

      var otherCoreAgents = entitySystem.GetAgentsWithComponent<CoreComponent>()
        .Select(a => new StationaryAgent(a.Id, entitySystem.GetComponent<IPositionComponent>(entitySystem[a.Id]).BlockedGridPositions)).ToList();

      var collisionDectector = new ForcedMovementSimulationCollisionDetector(runtimeGrid, new MoveableAgents(otherCharacterAgents), new StationaryAgents(otherCoreAgents), targetPosition.GridPosition);
      // The force is passed unchanged; no cap is derived from distance, so how far the target goes
      // is left to the simulation and its collision detector.
      var simulationEnvironment = new ForcedMovementSimulationEnvironment(movableAgent, new Velocity(singleStepDistanceVector, force), new InvolvedAgents(movableAgent), collisionDectector);

      SimulationEnvironments = new [] {simulationEnvironment};
    }
  }
}
