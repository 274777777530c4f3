/*
 * Feedback event saying an agent was moved to a grid target position. The hint string passed to
 * the base is ForcedMovement unless the caller supplies another.
 */
using System;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback;
using RENSAREN.ServerClientCommons.Interfaces.GameLogic;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.Locomotion
{
    public class AgentMoveEffectFeedback : AnEffectFeedback
    {
        public int AgentId { get; private set; }
        public IntVector2D TargetPosition { get; private set; }

        public AgentMoveEffectFeedback(int agentId, IntVector2D targetPosition) : base("ForcedMovement") {
            TargetPosition = targetPosition;
            AgentId = agentId;
        }

        public AgentMoveEffectFeedback(int agentId, IntVector2D targetPosition, String visualizationHint) :    base(visualizationHint) {
            TargetPosition = targetPosition;
            AgentId = agentId;
        }

    
        public override void AcceptBattleStateVisistor(IFeedbackVisitor visitor)
        {
            // Double dispatch: passing this lets the visitor pick its overload for this concrete
            // feedback type.
            visitor.Visit(this);
        }
    }
}
