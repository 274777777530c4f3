using RENSAREN.Core.Compatibility.Math;
using Dalvevio.RENSAREN.ServerClientCommons;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.ActivityAssessments
{
	/// <summary>
	/// Rates an activity by the share of the agent's turn points it would leave unspent, checked by
	/// a dry run.
	/// </summary>
	public class ActionCostBasedActivityAssessment : AnActivityAssessment
	{
		#region Overrides of AnAbsoluteActivityAssessment

		protected override float GetAssessment(IActivityAssessmentContext context, GOAP.AIAgentAction.AIAgentActivity agentActivity,
			RENSAREN.ServerClientCommons.Gameworld.Entities.Entity target, IntVector2D targetPosition)
		{
			var dryRunResult = context.Gameworld.ActivityDryRunner.DryRunActivity(agentActivity.Activity.Id,
				context.GetCachedTriggerActivityContext(this, agentActivity.ActivityContext),
				context.AIAgent.Entity, targetPosition, target);
			if (!dryRunResult.SkillWasSuccessful)
			{
				return 0f;
			}

			var actionCost = dryRunResult.SourceWorkspace.ActivityCost.StandardActions;
			// The 1.1 base keeps an action that uses the whole turn above zero, for example cost 4
			// with 4 AP per turn gives 0.1. A cost of 2 gives 0.6. The turn's AP are the standard
			// actions' maximum; with no AP status 0 is used as the divisor.
			return 1.1f - actionCost / (context.AIAgent.Entity.GetStatusValue(RENSAREN.ServerClientCommons.Gameworld.GameLogicIDs.AgentStatusValues.StandardActions)?.MaxValue ?? 0f);
        }


		#endregion
	}
}
