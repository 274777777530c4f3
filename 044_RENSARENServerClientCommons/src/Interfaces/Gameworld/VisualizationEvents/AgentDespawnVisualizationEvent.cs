/*
 * Despawn event that keeps the agent itself and reads its id and player id on each access, so
 * values reflect the agent at that moment.
 */
namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationEvents
{
    public class AgentDespawnVisualizationEvent
    {
        private readonly Agent mAgent;

        public int AgentID
        {
            get { return mAgent.Id; }
        }
        public ulong PlayerID
        {
            get { return mAgent.PlayerID; }
        }

        public AgentDespawnVisualizationEvent(Agent agent)
        {
 
            mAgent = agent;
        }
    }
}
