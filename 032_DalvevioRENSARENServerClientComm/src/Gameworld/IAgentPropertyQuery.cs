using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using global::RENSAREN.Core.Compatibility.Math;


namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld
{
    /// <summary>
    /// Provides access to properties (such as position, system information like path occupation etc.) of agents.
    /// </summary>
    public interface IAgentPropertyQuery
    {
        /// <summary>
        /// Marks compete tile occupation occupied by an agent.
        /// </summary>
        /// <param name="agentId">The agent whos tile occupation we want.</param>
        /// <returns>An enumeration of all tiles an agent is occupying completely.</returns>
        ICellPositionSet GetBlockedGridPositions( int agentId );
    }
}
