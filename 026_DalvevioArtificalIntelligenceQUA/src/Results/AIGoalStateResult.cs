/*
 * Reports whether one goal finished and whether it failed. The two flags are set independently,
 * and both default to false.
 */
using Dalvevio.ArtificalIntelligence.QUATAZA.GOAP;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Results
{
    public class AIGoalStateResult
    {
        public bool Finished { get; set; }
        public AIAgentGoal Goal { get; set; }
        public bool Failed { get; set; }
    }
}
