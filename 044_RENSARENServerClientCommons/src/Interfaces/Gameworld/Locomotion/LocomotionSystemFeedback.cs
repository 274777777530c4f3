/*
 * Records which agent moves to which grid position, together with a Timeslice. The Timeslice stays
 * replaceable after construction, while the agent and target are fixed.
 */
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback;
using RENSAREN.Core.Compability.Interfaces.Math;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.Locomotion
{
    public class LocomotionSystemFeedback
    {
        public int AgentId { get; private set; }
        public IntVector2D TargetPosition { get; private set; }
        public Timeslice ConsumedTriggerFeedback { get; set; }

        public LocomotionSystemFeedback(int agentId, IntVector2D targetPosition, Timeslice triggerEffectFeedback) {
            ConsumedTriggerFeedback = triggerEffectFeedback;
            AgentId = agentId;
            TargetPosition = targetPosition;
        }
    }
}
