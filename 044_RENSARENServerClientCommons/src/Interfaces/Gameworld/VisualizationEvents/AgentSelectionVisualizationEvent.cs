/*
 * Selection event for visualization whose agent id and grid position are fixed, while effect
 * feedback and action scope stay settable after construction.
 */
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationEvents
{
    public class AgentSelectionVisualizationEvent
    {
        public IEffectFeedback EffectFeedback { get; set; }
        public ActionScope ActionScope { get; set; }

        public int AgentID { get; private set; }
        public IntVector2D GridPosition { get; private set; }

        public AgentSelectionVisualizationEvent(int agentID, IntVector2D gridPosition)
        {
            AgentID = agentID;
            GridPosition = gridPosition;
            // Feedback defaults to the shared empty instance; ActionScope keeps its type default
            // until it is assigned.
            EffectFeedback = EmptyEffectFeedback.Instance;
        }
    }
}
