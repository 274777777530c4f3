namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld
{
    /// <summary>
    /// Finds the core of an agent's own team or of an opposing team.
    /// </summary>
    public interface ICoreAgentPowersController
    {   
        /// <summary>
        /// returns the core of the team that includes the agent with the specified id
        /// </summary>
        /// <param name="agentId">id of an agents that belongs to the team of the core that will be returned</param>
        /// <returns>core of the team containung the agent with id agentId</returns>
        Agent GetCoreForAgentId(int agentId);

        /// <summary>
        /// returns the core of a team that an agent with the specified id is playing against
        /// </summary>
        /// <param name="agentId">id of an agents that doesn't belong to the team of the core that will be returned</param>
        /// <returns>core of a team that the agent with the specified id is playing against</returns>
        Agent GetEnemyCoreForAgentId(int agentId);
    }
}
