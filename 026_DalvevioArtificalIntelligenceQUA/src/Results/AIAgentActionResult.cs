/*
 * Pairs an action with the status of its most recent outcome.
 */
using Dalvevio.ArtificalIntelligence.QUATAZA.GOAP;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Results
{
    public class AIAgentActionResult
    {
        public enum AIAgentActionResultStatus
        {
            NONE,
            FAILURE,
            SUCCESS
        }

        /// <summary>
        /// Holds NONE, the enum's first member and therefore its default, until a status is
        /// assigned.
        /// </summary>
        public AIAgentActionResultStatus LastActionResultStatus { get; set; }

        public IAIAgentAction Action { get; set; }
    }
}
