/*
 * Groups the plan-state, planning and implementation results of one plan execution.
 */
namespace Dalvevio.ArtificalIntelligence.QUATAZA.Results
{
    public class AIPlanExecutorResult
    {
        /// <summary>
        /// Each sub-result is created with the object and is get-only, so callers fill them in
        /// place.
        /// </summary>
        public AIPlanStateResult PlanStateResult { get; } = new AIPlanStateResult();
        public AIActionPlanningResult PlanningResult { get; } = new AIActionPlanningResult();
        public AIPlanImplementationResult ImplementationResult { get; } = new AIPlanImplementationResult();
    }
}
