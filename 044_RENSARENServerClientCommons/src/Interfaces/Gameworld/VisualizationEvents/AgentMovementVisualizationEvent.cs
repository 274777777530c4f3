/*
 * Bundles what is needed to visualize one agent move: the agent id, evaluated path, action scope,
 * final grid position and a consumed trigger feedback timeslice. All of these are fixed at
 * construction.
 */
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Locomotion;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationEvents
{
    public class AgentMovementVisualizationEvent
    {
        public int AgentId { get; private set; }
        public EvaluatedPath EvaluatedPath { get; private set; }
        public ActionScope ActionScope { get; private set; }
        public IntVector2D AgentFinalPosition { get; private set; }
        public Timeslice ConsumedTriggerFeedback { get; private set; }

        public AgentMovementVisualizationEvent(int agentId, EvaluatedPath evaluatedPath, ActionScope actionScope, IntVector2D gridPosition, Timeslice consumedTriggerFeedback)
        {
            // The gridPosition argument is stored as AgentFinalPosition; no other position is
            // kept.
            AgentFinalPosition = gridPosition;
            ConsumedTriggerFeedback = consumedTriggerFeedback;
            ActionScope = actionScope;
            AgentId = agentId;
            EvaluatedPath = evaluatedPath;
        }
    }

}
