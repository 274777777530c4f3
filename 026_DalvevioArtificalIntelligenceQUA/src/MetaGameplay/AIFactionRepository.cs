/*
 * Builds one AIFaction for each faction in the gameworld's faction system when it is constructed,
 * and then serves them by faction. The set is fixed after construction, so factions added later
 * have no entry. Lookups come in a throwing form (the indexer and Get) and a non-throwing form
 * (TryGetValue).
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Factions;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.MetaGameplay
{
    public class AIFactionRepository : IAIFactionRepository
    {
        readonly IGameworldInstance mGameworldInstance;

        /// <summary>
        /// Filled only by InitAIFactions. If the same faction appeared twice, the indexer
        /// assignment would overwrite it, leaving the later AIFaction.
        /// </summary>
        readonly Dictionary<Faction, IAIFaction> mAIFactionLookup = new Dictionary<Faction, IAIFaction>();

        public AIFactionRepository(IGameworldInstance gameworldInstance)
        {
            mGameworldInstance = gameworldInstance;
            InitAIFactions();
        }

        public IEnumerator<IAIFaction> GetEnumerator()
        {
            return mAIFactionLookup.Values.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Throws KeyNotFoundException for a faction that was not present at construction; use
        /// TryGetValue when that can happen.
        /// </summary>
        public IAIFaction this[Faction faction]
        {
            get { return mAIFactionLookup[faction]; }
        }

        public IAIFaction Get(Faction faction)
        {
            return mAIFactionLookup[faction];
        }

        public bool TryGetValue(Faction faction, out IAIFaction aiFaction)
        {
            return mAIFactionLookup.TryGetValue(faction, out aiFaction);
        }

        private void InitAIFactions()
        {
            // ToList takes a snapshot, so the loop below does not enumerate the faction system
            // while writing the lookup.
            var factions = mGameworldInstance.MetaSystemsContext.FactionSystem.ToList();

            foreach (var faction in factions)
            {
                mAIFactionLookup[faction] = new AIFaction(faction);
            }
        }
    }
}
