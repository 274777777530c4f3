/*
 * Looks up the core for an agent id, and the entities for a set of agent ids.
 */
using System.Collections.Generic;

namespace RENSAREN.UnityCommons.Interfaces.Visualization
{
    public interface ITimelineScene
    {
        ITimelineEntity GetCoreForAgentId(int agentId);
        IEnumerable<ITimelineEntity> GetAgentsForId(IEnumerable<int> agentId);
    }
}
