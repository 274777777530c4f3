using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Factions;
using System.Collections;
using System.Collections.Generic;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.MetaGameplay
{
    /// <summary>
    /// Interface for AI Factions.
    /// </summary>
    /// <seealso cref="System.Collections.IEnumerable" />
    public interface IAIFaction : IEnumerable<IAIMetaGameplayAgent>
    {
        /// <summary>
        /// Gets the faction.
        /// </summary>
        Faction Faction { get; }
        
        /// <summary>
        /// Adds a new agent to the agent list.
        /// Can be added by IAIMetaGameplayAgentFactory
        /// </summary>
        /// <param name="aiMetaGameplayAgent"></param>
        void AddAgent(IAIMetaGameplayAgent aiMetaGameplayAgent);

        /// <summary>
        /// Removed an agent from the agent list
        /// Might be needed to be called by alarm Broadcaster
        /// </summary>
        /// <param name="aiMetaGameplayAgent"></param>
        void RemoveAgent(IAIMetaGameplayAgent aiMetaGameplayAgent);

        /// <summary>
        /// Call if we know an agent died
        /// </summary>
        /// <param name="aiMetaGameplayAgent"></param>
        void OnAgentDied(IAIMetaGameplayAgent aiMetaGameplayAgent);

        /// <summary>
        /// Gets the AI agents for the round in action order
        /// </summary>
        /// <param name="activatableAgents"></param>
        /// <returns></returns>
        List<IAIMetaGameplayAgent> GetAgentsInActingOrder(List<IAIMetaGameplayAgent> activatableAgents);

        /// <summary>
        /// Do pre round type things...
        /// </summary>
        void OnPrepareStartTurn();
    }
}
