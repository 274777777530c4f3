/*
 * Lists the goals considered in one selection pass alongside the goal finding results recorded for
 * them. Both lists start empty, not null.
 */
using System.Collections.Generic;
using Dalvevio.ArtificalIntelligence.QUATAZA.GOAP;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Results
{
    public class AIGoalSelectionResult
    {
        public List<AIAgentGoal> Goals { get; set; } = new List<AIAgentGoal>(0);
        public List<AIGoalFindingResult> GoalFindingResults { get; set; } = new List<AIGoalFindingResult>(0);
    }
}
