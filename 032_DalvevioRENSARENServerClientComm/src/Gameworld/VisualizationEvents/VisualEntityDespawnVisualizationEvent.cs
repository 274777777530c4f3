/*
 * Immutable notice that the visual for an agent id is despawned, with a flag saying whether it can
 * be reactivated.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.VisualizationEvents
{
    public class VisualEntityDespawnVisualizationEvent
    {
        public int AgentID { get; }

        public bool CanBeReactivated { get; }

        public VisualEntityDespawnVisualizationEvent(int agentId, bool canBeReactivated)
        {
            AgentID = agentId;
            CanBeReactivated = canBeReactivated;
        }
    }
}
