namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.Turnbased
{
    /// <summary>
    /// A service interface to verify agent command processing rights.
    /// </summary>
    public interface IPlayerVerifications
    {
        /// <summary>
        /// Checks whether the given player is allowed to process it's commands.
        /// </summary>
        /// <param name="playerID">The player to check</param>
        /// <returns>true if the player is allowed to execute commands. Therefore it has the clearance too.</returns>
        bool IsCurrentPlayer(ulong playerID);

        /// <summary>
        /// Checks whether the given player is allowed to issues command to the given agent.
        /// </summary>
        /// <param name="playerID">The player to check</param>
        /// <param name="agentID">The agent to process</param>
        /// <returns>true if the player is allowed to execute commands on that agent and it is not busy.</returns>
        bool CanPlayerAccessAgent(ulong playerID, int agentID);
    }
}
