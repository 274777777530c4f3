using Dalvevio.RENSAREN.ServerClientCommons;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.GOAP.Planner
{
    /// <summary>
    /// Interface to the action planner
    /// </summary>
    public interface IActionPlanner
    {
        /// <summary>
        /// Returns an AIActionPlannerSolution.
        /// </summary>
        /// <param name="actionPlannerUtilities">The action planner utilities</param>
        /// <param name="baseState">Base state</param>
        /// <param name="debugStatisticsListener">An action planner debug statistics listener</param>
        /// <param name="returnPartial">Also return solutions that don't fulfill the objective fully</param>
        /// <returns></returns>
        AIActionPlannerSolution Solve(
            IActionPlannerUtilities actionPlannerUtilities,
            IActionPlannerState baseState,
            IActionPlannerDebugStatisticsListener debugStatisticsListener,
            bool returnPartial = false);
    }
}
