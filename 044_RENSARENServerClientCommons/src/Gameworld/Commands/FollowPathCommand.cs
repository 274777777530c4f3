/*
 * Moves one agent along a path to a grid target when the command runs. It then refreshes health
 * state and resets the owning player's forced end turn count, strictly in that order.
 */
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.ServerClientCommons.Gameworld.Locomotion;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Locomotion;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.MissionEnd;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Turnbased;

namespace RENSAREN.ServerClientCommons.Gameworld.Commands
{
    public class FollowPathCommand : AnAgentCommand
    {
        private readonly IntVector2D mTargetPosition;
        private readonly ILocomotionSystem mLocomotionSystem;
        private readonly IAgentHealthObserver mAgentHealthObserver;
        private readonly IForcedEndTurnMissionEndController mForcedEndTurnMissionEndController;

        public FollowPathCommand(int agentId, IntVector2D targetPosition, ILocomotionSystem locomotionSystem,
                                 IAgentHealthObserver agentHealthObserver,
                                 IForcedEndTurnMissionEndController forcedEndTurnMissionEndController)
            : base(agentId)
        {
            mTargetPosition = targetPosition;
            mLocomotionSystem = locomotionSystem;
            mAgentHealthObserver = agentHealthObserver;
            mForcedEndTurnMissionEndController = forcedEndTurnMissionEndController;
        }

        protected override void ExecuteCommand(Agent agent)
        {
            // The base class hands in agent, but the move is requested by AgentID, with
            // PathCostEvaluation.Instance supplying the path costs.
            mLocomotionSystem.MoveAgentOnPath(AgentID, mTargetPosition, PathCostEvaluation.Instance);
            // Live state is updated before death triggers, and both run after the move so they see
            // the agent's state after moving.
            mAgentHealthObserver.UpdateLiveStateComponents();
            mAgentHealthObserver.UpdateDeathTriggers();
            // The count is kept per player, so it is keyed by the agent's PlayerID rather than the
            // agent id.
            mForcedEndTurnMissionEndController.ResetForcedEndTurnCount(agent.PlayerID);
        }
    }
}
