/*
 * Drives the view-direction base assessment from the agent's patrol route. A target counts only
 * while the agent has a context data component, a runtime patrol route and a current patrol point.
 * The wanted direction is that point's normalized view direction.
 */
using RENSAREN.Core.Compatibility.Math;
using Dalvevio.ArtificalIntelligence.QUATAZA.Components;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.ActivityAssessments
{
	public class PatrolPointViewDirectionMovementAssessment : AViewDirectionAssessment
	{
	    #region Overrides of AViewDirectionAssessment

	    protected override bool VerifyTarget(IActivityAssessmentContext context, GOAP.AIAgentAction.AIAgentActivity activity, RENSAREN.ServerClientCommons.Gameworld.Entities.Entity target, IntVector2D position)
	    {
	        // The component check runs first, so the target is rejected before AIAgentContext and
	        // its patrol helper are read.
	        if (context.AIAgent.Entity.GetComponent<AIAgentContextDataComponent>() == null)
	        {
	            return false;
	        }

	        PatrolRouteHelper patrolRouteHelper = context.AIAgent.AIAgentContext.PatrolRouteHelper;
	        if (patrolRouteHelper.RuntimePatrolRoute == null)
	        {
	            return false;
	        }

	        var currentPatrolPoint = patrolRouteHelper.CurrentPatrolPoint;
	        if (currentPatrolPoint == null)
	        {
	            return false;
            }
	        return true;
	    }

	    #region Overrides of ATargetPositionAssessment

	    /// <summary>
	    /// CurrentPatrolPoint is read without a null check, so this relies on VerifyTarget having
	    /// returned true for the same agent.
	    /// </summary>
	    protected override Vector2D GetNormalizedTargetViewDirection(IActivityAssessmentContext context, GOAP.AIAgentAction.AIAgentActivity activity, RENSAREN.ServerClientCommons.Gameworld.Entities.Entity target, IntVector2D position)
	    {
	        return context.AIAgent.AIAgentContext.PatrolRouteHelper.CurrentPatrolPoint.NormalizedViewDirection;
	    }

	    #endregion

	    #endregion
	}
}
