using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy
{
    /// <summary>
    /// A group of entities that spawn into a team
    /// </summary>
    public interface IAISpawnGroup
    {
        /// <summary>
        /// Give a new agent to this group
        /// </summary>
        /// <param name="newAgent">New AI Agent</param>
        void Add(IAIAgent newAgent);

        /// <summary>
        /// Remove an agent from the group
        /// </summary>
        /// <param name="agent">AI Agent</param>
        void Remove(IAIAgent agent);

        /// <summary>
        /// Event to delegate to a SpawnManager. 
        /// Since a single SpawnManager might have multiple SpawnGroups, any agent in the SpawnManager may trigger it
        /// so we can't explitly say a single group should respond. We call it. Hope someone listens. SpawnManagers all 
        /// use the same team.
        /// </summary>
        /// <param name="entity">Entity triggering the event. Not team because it needs to respond to events from it's own team as well.</param>
        /// <param name="targetTeam">Target team to switch to. 0 is unaffiliated</param>
        void ChangeTeamEvent(RENSAREN.ServerClientCommons.Gameworld.Entities.Entity entity, Team targetTeam);
    }
}
