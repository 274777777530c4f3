using RENSAREN.Core.Compability.Interfaces.Math;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld
{
    /// <summary>
    /// Provides information about agents of the gameworld.
    /// </summary>
    public interface IAgentPropertyQuery
    {   
        /// <summary>
        /// Returns all blocked grid positions of an agent.
        /// </summary>
        /// <param name="agentId">The unique id of the agent.</param>
        /// <returns>All blocked grid positions of an agent.</returns>
        ICellPositionSet GetBlockedGridPositions(int agentId);
    }
}
