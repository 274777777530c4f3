/*
 * Tracks which AI agents belong to one faction and asks that faction's initiative manager to order
 * them for acting. Agents join through AddAgent and leave through RemoveAgent or OnAgentDied.
 * Enumerating the faction walks the live agent list.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Factions;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.MetaGameplay
{
    public class AIFaction : IAIFaction
    {
        /// <summary>
        /// Fixed at construction; the repository keys its lookup by this same faction.
        /// </summary>
        private readonly Faction mFaction;
        public MetaInitiativeManagement MetaInitiativeManagement { get; }
        /// <summary>
        /// Holds no duplicates, because AddAgent checks Contains before adding.
        /// </summary>
        readonly List<IAIMetaGameplayAgent> mAIAgents = new List<IAIMetaGameplayAgent>();

        public AIFaction(Faction faction)
        {
            mFaction = faction;
            MetaInitiativeManagement = new MetaInitiativeManagement();
        }

        public Faction Faction
        {
            get { return mFaction; }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Hands out the enumerator of the live list, so adding or removing agents during a foreach
        /// over the faction makes List throw InvalidOperationException.
        /// </summary>
        public IEnumerator<IAIMetaGameplayAgent> GetEnumerator()
        {
            return mAIAgents.GetEnumerator();
        }

        public void AddAgent(IAIMetaGameplayAgent aiMetaGameplayAgent)
        {
            if (!mAIAgents.Contains(aiMetaGameplayAgent))
            {
                mAIAgents.Add(aiMetaGameplayAgent);
            }
        }

        /// <summary>
        /// List.Remove drops the first match and does nothing if the agent is absent, so removing
        /// twice is harmless.
        /// </summary>
        public void RemoveAgent(IAIMetaGameplayAgent aiMetaGameplayAgent)
        {
            mAIAgents.Remove(aiMetaGameplayAgent);
        }

        public void OnAgentDied(IAIMetaGameplayAgent aiMetaGameplayAgent)
        {
            RemoveAgent(aiMetaGameplayAgent);
        }

        /// <summary>
        /// Orders only the caller's list, not mAIAgents, so agents that are not activatable this
        /// turn can be left out.
        /// </summary>
        public List<IAIMetaGameplayAgent> GetAgentsInActingOrder(List<IAIMetaGameplayAgent> activatableAgents)
        {
            return MetaInitiativeManagement.GetAgentsInActingOrder(activatableAgents);
        }

        public void OnPrepareStartTurn()
        {
        }
    }
}
