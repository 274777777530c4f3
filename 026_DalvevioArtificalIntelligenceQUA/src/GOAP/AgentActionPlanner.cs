/*
 * Runs a plan search for one goal and returns the plan as agent actions. Each call first registers
 * the caller's statistics listener on a shared compound listener and signals that solving has
 * started. It then seeds the goal from the agent's current state and calls the base Solve. The
 * solution goes into the supplied result object, and the listener list is cleared again before the
 * actions are returned.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.ArtificalIntelligence.QUATAZA.GOAP.Planner;
using Dalvevio.ArtificalIntelligence.QUATAZA.Results;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.GOAP
{
    public class AgentActionPlanner : ActionPlanner
    {
        public CompoundRuntimeActionPlannerDebugStatisticsListener CompoundRuntimeActionPlannerDebugStatisticsListener { get; private set; }

        public AgentActionPlanner()
        {
            CompoundRuntimeActionPlannerDebugStatisticsListener = new CompoundRuntimeActionPlannerDebugStatisticsListener();
        }

        public List<IAIAgentAction> SolveForGoal(AIAgentGoal aiAgentGoal, IActionPlannerUtilities agentPlannerUtilities, IActionPlannerDebugStatisticsListener debugStatisticsListener, AIActionPlannerResult plannerResult)
        {
            CompoundRuntimeActionPlannerDebugStatisticsListener.AddDebugStatisticsListener(debugStatisticsListener);
            CompoundRuntimeActionPlannerDebugStatisticsListener.OnSolvingStarted();

            aiAgentGoal.FeedFromAgentState(agentPlannerUtilities.GetAgentState());

            var solution = Solve(agentPlannerUtilities, aiAgentGoal, CompoundRuntimeActionPlannerDebugStatisticsListener, false);

            plannerResult.Solution = solution;
            plannerResult.CurrentPlannerStatistics = debugStatisticsListener;

            // ConvertAll with 'as' turns any plan step that is not an IAIAgentAction into null,
            // and the check below turns that into an exception.
            var aiAgentActions = solution.Plan.ConvertAll(a => a as IAIAgentAction);

            if (aiAgentActions.Any(a => a == null))
            {
                throw new System.Exception("Dafunq");
            }

            CompoundRuntimeActionPlannerDebugStatisticsListener.ClearStatisticsListeners();

            return aiAgentActions;
        }
    }
}
