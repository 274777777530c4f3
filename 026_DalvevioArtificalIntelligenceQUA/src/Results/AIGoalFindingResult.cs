/*
 * Holds the outcome of evaluating one goal: whether it was processed, which conditions were unmet,
 * the planner result, whether a plan was found, and a distance.
 */
using System.Collections.Generic;
using Dalvevio.ArtificalIntelligence.QUATAZA.GOAP;
using Dalvevio.ArtificalIntelligence.QUATAZA.GOAP.StateValueLogic;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Results
{
    public class AIGoalFindingResult
    {
        public AIAgentGoal Goal { get; set; }
        public bool Processed { get; set; }
        public List<AnAIAgentStateCondition> UnmetConditions { get; set; } = new List<AnAIAgentStateCondition>();

        /// <summary>
        /// Created once and read-only, so its Solution and statistics are set on this object rather
        /// than by replacing it.
        /// </summary>
        public AIActionPlannerResult PlannerResult { get; } = new AIActionPlannerResult();

        public bool PlanFound { get; set; }

        /// <summary>
        /// Starts at -1 rather than 0 until something assigns a distance.
        /// </summary>
        public float Distance { get; set; } = -1.0f;
    }
}
