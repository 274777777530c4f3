/*
 * Pairs the solution of one planner run with the statistics listener attached to that run. Both
 * stay null until assigned.
 */
using Dalvevio.ArtificalIntelligence.QUATAZA.GOAP.Planner;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Results
{
    public class AIActionPlannerResult
    {
        public IActionPlannerDebugStatisticsListener CurrentPlannerStatistics { get; set; }
        public AIActionPlannerSolution Solution { get; set; }
    }
}
