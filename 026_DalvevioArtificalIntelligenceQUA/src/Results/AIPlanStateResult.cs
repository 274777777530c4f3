/*
 * Bundles the goal state, peek action result and last action result of a plan. Each starts as a
 * fresh instance, and the last action result cannot be replaced.
 */
namespace Dalvevio.ArtificalIntelligence.QUATAZA.Results
{
    public class AIPlanStateResult
    {
        public AIGoalStateResult GoalStateResult { get; set; } = new AIGoalStateResult();
        public PeekActionResult PeekActionResult { get; set; } = new PeekActionResult();
        public AIAgentActionResult LastAgentActionResult { get; } = new AIAgentActionResult();
    }
}
