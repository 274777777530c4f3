/*
 * Yields all agents as one sequence of visual entities.
 */
using RENSAREN.Client.Interfaces.Visualization.Agents;
using System.Collections.Generic;

namespace RENSAREN.Client.Interfaces.Visualization
{
    public interface IVisualAgentSource {
        IEnumerable<IVisualEntity> GetAllAgents();
	}
}
