using System;
using System.Collections.Generic;
using System.Linq;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Feedback;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.StaticGameData;

namespace RENSAREN.ServerClientCommons.Gameworld.Statistics
{
    /// <summary>
    /// Answers the match statistics' questions about agents and players from the live entity
    /// system, so an agent must still be registered when it is asked about (a despawn is presented
    /// before the agent is unregistered).
    /// </summary>
    public class MatchStatisticInformationLookup : IMatchStatisticInformationLookup
    {
        private readonly IEntitySystem mEntitySystem;
        private readonly IAgentData mAgentData;
        private readonly ulong[] mPlayerIds;

        public MatchStatisticInformationLookup(IEntitySystem entitySystem, IAgentData agentData, IEnumerable<ulong> playerIds)
        {
            mEntitySystem = entitySystem;
            mAgentData = agentData;
            // Copied, so the two players are fixed at the start of the match.
            mPlayerIds = playerIds.ToArray();
        }

        /// <summary>
        /// Player names are kept by the statistics manager itself; the client has no server
        /// identifier. Neither is asked of this lookup.
        /// </summary>
        public string ServerIdentifier
        {
            get { throw new NotSupportedException("MatchStatisticInformationLookup.ServerIdentifier: a client match has no server identifier."); }
        }

        public string GetPlayerName(ulong playerId)
        {
            throw new NotSupportedException("MatchStatisticInformationLookup.GetPlayerName(): the names are given to MatchStatisticsManager.");
        }

        public ulong GetPlayerIdForAgentId(int agentId)
        {
            return mEntitySystem[agentId].PlayerID;
        }

        public int GetAgentHealth(int agentId)
        {
            return mEntitySystem.GetComponent<EntitySystemToGamelogicBridgeComponent>(agentId).CurrentHealth;
        }

        /// <summary>
        /// An agent is a core when its template is one of the core templates of the agent data.
        /// </summary>
        public bool GetAgentIsCoreForAgentId(int agentId)
        {
            var templateId = (ulong) mEntitySystem[agentId].AgentTemplateId;
            return mAgentData.CoreAgentTemplates.Any(t => t.Id == templateId);
        }

        /// <summary>
        /// Single throws unless exactly one other player takes part.
        /// </summary>
        public ulong GetOpponentPlayerIdForPlayerId(ulong playerId)
        {
            return mPlayerIds.Single(id => id != playerId);
        }
    }
}
