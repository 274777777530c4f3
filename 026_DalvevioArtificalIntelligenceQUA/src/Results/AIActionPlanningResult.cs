/*
 * Collects what one planning pass produces: the current goal and its action list, the goal
 * selection details, the combined planner statistics, and whether a replan happened.
 */
using System.Collections.Generic;
using Dalvevio.ArtificalIntelligence.QUATAZA.GOAP;
using Dalvevio.ArtificalIntelligence.QUATAZA.GOAP.Planner;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Results
{
    public class AIActionPlanningResult
    {
        /// <summary>
        /// Starts as an empty list rather than null, so readers can iterate it before any plan is
        /// assigned.
        /// </summary>
        public List<IAIAgentAction> CurrentPlan { get; set; } = new List<IAIAgentAction>(0);
        public CompoundRuntimeActionPlannerDebugStatisticsListener GlobalPlannerStatistics { get; set; }
        /// <summary>
        /// This property is read-only and created once, so its goal lists are filled in place
        /// rather than replaced.
        /// </summary>
        public AIGoalSelectionResult GoalSelectionResult { get; } = new AIGoalSelectionResult();
        public AIAgentGoal CurrentGoal { get; set; }
        
        public bool Replanned { get; set; }
    }
}
