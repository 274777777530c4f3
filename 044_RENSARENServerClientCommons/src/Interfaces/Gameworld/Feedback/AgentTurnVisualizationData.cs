/*
 * Pairs an agent with its turn state. Both values are set once, in the constructor, and cannot be
 * changed afterwards.
 */
namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.Feedback
{
    public class AgentTurnVisualizationData
    {
        public Agent Agent { get; private set; }
        public AgentTurnState AgentTurnState { get; private set; }

        public AgentTurnVisualizationData(Agent agent, AgentTurnState agentTurnState)
        {
            this.Agent = agent;
            this.AgentTurnState = agentTurnState;
        }
    }
}
