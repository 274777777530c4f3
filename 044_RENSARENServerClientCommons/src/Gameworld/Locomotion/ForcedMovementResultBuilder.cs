/*
 * Records the events of a forced-movement simulation into one ForcedMovementResult, keyed by a
 * step counter that starts at 0 and rises only through NextStep. Every Add call files its entry
 * under the current step, so calls must follow the simulation order.
 */
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Locomotion;

namespace RENSAREN.ServerClientCommons.Gameworld.Locomotion {
  public class ForcedMovementResultBuilder : IForcedMovementResultBuilder {
    private readonly ForcedMovementResult mResult;
    private int mTime;

    public ForcedMovementResultBuilder() {
      mResult = new ForcedMovementResult();
      mTime = 0;
    }

    public void AddAgentCollision(ISimulationParticipant agent) { 
      mResult.Add(mTime, new ForcedMovementAgentCollision(agent.AgentId));
    }

    public IForcedMovement AddMoveAgent(ISimulationParticipant agent) {
      var result = new ForcedMovementMoveAgent(agent.AgentId, agent.GridPosition);
      mResult.Add(mTime, result);
      return result;
    }

    public IForcedMovement AddAgentSquash(ISimulationParticipant agent) {
      var result = new ForcedMovementSquashAgent(agent.AgentId);
      mResult.Add(mTime, result);
      return result;
    }

    public IForcedMovement AddAgentRemoval(ISimulationParticipant agent) {
      var result = new ForcedMovementRemoveAgent(agent.AgentId);
      mResult.Add(mTime, result);
      return result;
    }

    public void NextStep() {
      ++mTime;
    }

    /// <summary>
    /// Returns the same result instance the builder keeps filling, not a copy, so later calls still
    /// change it.
    /// </summary>
    public ForcedMovementResult Build() {
      return mResult;
    }

    public void StoppedPrematurely() {
      mResult.HasStoppedPrematurely = true;
    }
  }
}
