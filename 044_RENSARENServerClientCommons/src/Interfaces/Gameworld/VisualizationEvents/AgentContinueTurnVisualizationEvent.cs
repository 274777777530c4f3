/*
 * Event data naming, by integer id, the agent whose turn continues, for visualization.
 */
namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationEvents
{
    public class AgentContinueTurnVisualizationEvent
    {
        public int AgentID { get; private set; }

        public AgentContinueTurnVisualizationEvent(int agentID)
        {
            AgentID = agentID;
        }
    }
}
