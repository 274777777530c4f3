using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Results
{
    /// <summary>
    /// Collects the turn results of all agents for one round, identified by its round count.
    /// </summary>
    public class AITurnResultEntry
    {
        public int RoundCount { get; }

        public List<IAITurnResult> Results { get; } = new List<IAITurnResult>();

        /// <summary>
        /// Throws NotImplementedException if invoked, so an entry can only be built through the
        /// constructor that takes a round count.
        /// </summary>
        private AITurnResultEntry()
        {
            throw new System.NotImplementedException("Don't use this");
        }

        public AITurnResultEntry(int roundCount)
        {
            RoundCount = roundCount;
        }
    }
}
