/*
 * Builds forced-movement simulations for an explosive push centred on an acting agent. The
 * constructor finds every other character agent close to the actor, then gives each one its own
 * environment whose velocity follows that agent's offset from the actor, with the given force.
 * Characters outside the blast act as movable obstacles and core agents as stationary ones; the
 * actor itself is in neither list.
 */
using System.Collections.Generic;
using System.Linq;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Locomotion;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Map;

namespace RENSAREN.ServerClientCommons.Gameworld.Locomotion {
  public class ForcedMovementExplosivePushStrategy : IForcedMovementSimulationStrategy {
    public IEnumerable<IForcedMovementSimulationEnvironment> SimulationEnvironments { get; private set; }

    public ForcedMovementExplosivePushStrategy(IEntitySystem entitySystem, IRuntimeGrid runtimeGrid, int actorId, int force) {
      var actingAgent = entitySystem[actorId];
      var actingPosition = entitySystem.GetComponent<IPositionComponent>(actingAgent);

      var skillTargetAgents = entitySystem.GetAgentsWithComponent<CharacterAgentComponent>().Where(a => a.Id != actorId);
      var impulseOwningAgent = new List<Agent>();
      foreach (var exposedAgent in skillTargetAgents) {
        var exposedPosition = entitySystem.GetComponent<IPositionComponent>(exposedAgent);
        var distanceVector = exposedPosition.GridPosition - actingPosition.GridPosition;
        // Offsets whose SquaredAbs exceeds 2 are skipped; if that is the sum of squared
        // components, a diagonal neighbour (1,1) gives 2 and is pushed, while (2,0) gives 4 and is
        // left alone.
        if (distanceVector.SquaredAbs() > 2) {
          continue;
        } else {
          impulseOwningAgent.Add(exposedAgent);   
        }
      }

      // Pushed agents are left out of this list, so none of them appears as an obstacle in another
      // pushed agent's simulation; the same list is handed to every environment.
      var otherCharacterAgents = entitySystem.GetAgentsWithComponent<CharacterAgentComponent>().Where(a => a.Id != actorId && !impulseOwningAgent.Contains(a)).Select(a => new MoveableAgent(a.Id, entitySystem.GetComponent<IPositionComponent>(entitySystem[a.Id]).GridPosition)).ToList();
      var otherCoreAgents = entitySystem.GetAgentsWithComponent<CoreComponent>().Select(a => new StationaryAgent(a.Id, entitySystem.GetComponent<IPositionComponent>(entitySystem[a.Id]).BlockedGridPositions)).ToList();

      var simulationEnvironments = new List<IForcedMovementSimulationEnvironment>();
      foreach (var affectedAgent in impulseOwningAgent) {
        var affectedPosition = entitySystem.GetComponent<IPositionComponent>(affectedAgent);
        var distanceVector = affectedPosition.GridPosition - actingPosition.GridPosition;
        var movableAgent = new MoveableAgent(affectedAgent.Id, affectedPosition.GridPosition);
        var collissionDetector = new ForcedMovementSimulationCollisionDetector(runtimeGrid, new MoveableAgents(otherCharacterAgents), new StationaryAgents(otherCoreAgents), affectedPosition.GridPosition);
        simulationEnvironments.Add(new ForcedMovementSimulationEnvironment(movableAgent, new Velocity(distanceVector, force), new InvolvedAgents(movableAgent), collissionDetector));
      }
      // With no character in range, the result is an empty sequence.
      SimulationEnvironments = simulationEnvironments;
    }
  }
}
