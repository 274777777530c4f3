/*
 * Collects AI turn results for debugging, grouped by round. Each RoundCount gets a single
 * AITurnResultEntry, created the first time that round appears. The entries are not saved.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.ArtificalIntelligence.QUATAZA.Results;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;
using FullSerializer;
using RENSAREN.Core.Compatibility.Components;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Components
{
    [SavegameRuntimeAddedComponent]
    public class AIAgentTurnDebugDataComponent : IComponent
    {
        [IgnoreInSavegame, fsIgnore]
        public List<AITurnResultEntry> AITurnResultEntries { get; } = new List<AITurnResultEntry>();

        [UsedImplicitly]
        public AIAgentTurnDebugDataComponent()
        {
        }

        public void AddTurnResult(IAITurnResult aiTurnResult)
        {
            int round = aiTurnResult.RoundCount;
            // This is a linear search by round. For example, results for rounds 3, 3 and 4 produce
            // two entries: the round-3 entry holds two results and the round-4 entry holds one.
            AITurnResultEntry result = AITurnResultEntries.FirstOrDefault(a => a.RoundCount == round);
            if (result == null)
            {
                result = new AITurnResultEntry(round);
                AITurnResultEntries.Add(result);
            }

            result.Results.Add(aiTurnResult);
        }
    }
}
