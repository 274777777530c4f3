/*
 * Answers property queries about an agent by reading its components from the entity system. It
 * returns the grid cells the agent blocks, wrapped in a CellPositionSet.
 */
using RENSAREN.ServerClientCommons.Interfaces;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;


namespace RENSAREN.ServerClientCommons.Gameworld
{
    public class AgentPropertyQuery : IAgentPropertyQuery
    {
        private readonly IEntitySystem mEntitySystem;

        public AgentPropertyQuery(IEntitySystem entitySystem)
        {
            mEntitySystem = entitySystem;
        }

        public ICellPositionSet GetBlockedGridPositions(int agentId)
        {
            return new CellPositionSet(FetchComponentById<IPositionComponent>(agentId).BlockedGridPositions);
        }

        /// <summary>
        /// There is no Contains check here, unlike EntitySystemExtensions.GetComponent, so agentId
        /// must already be in the entity system.
        /// </summary>
        private T FetchComponentById<T>(int agentId)
        {
            Agent agent = mEntitySystem[agentId];
            return mEntitySystem.GetComponent<T>(agent);
        }
    }
}
