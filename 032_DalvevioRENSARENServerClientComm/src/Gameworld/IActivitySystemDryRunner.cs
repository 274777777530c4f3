using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using global::RENSAREN.Core.Compatibility.Math;
using Dalvevio.GameLogic.Framework;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld
{
    /// <summary>
    /// Dry-run checks of activities. Nothing here is meant to change state; callers may reuse the
    /// returned structures when the activity is then really executed.
    /// </summary>
    public interface IActivitySystemDryRunner
    {
        /// <summary>
        /// Asks if this activity really would be able to be used in this situation, including evaluation of costs and costs
        /// and obtaining any relevant resources before or at the same time as this activity would actually be executed.
        /// </summary>
        /// <param name="activityId">Activity being tested.</param>
        /// <param name="sourceEntity">The agent whose skill is to be executed.</param>
        /// <param name="targetPosition">The position of the tile to be targeted.</param>
        /// <param name="targetEntity">The agent targeted on that field, if any. If null, no agent is present and it is verified if an activity could be activated on the missed tile.</param>
        /// <param name="executingEntity">The entity (not nesscesarily an agent) that executes the activity. Usually, the source agent executes the skillActivity himself, but this is not always the case (i.e. trap skills.)</param>
        /// <param name="targetAreaId">Optional target area id. If target area is null, everything inside the focus area given by activity will be included.</param>
        /// <returns>A structure that includes an answer to the question formulated above, as well as structures prepared for use in executing the activity if the evaluation was done as preparation for actually doing this.</returns>
        ActivityEvaluationResult DryRunActivity(int activityId, ITriggerActivityContext activityContext, Entity sourceEntity, IntVector2D targetPosition, Entity targetEntity, Entity executingEntity = null, int targetAreaId = 0);


        /// <summary>
        /// Evaluates the cost and condition evaluators of this activity given the current workspaces. These are the requirements independently of the skills cooldown.
        /// </summary>
        /// <param name="costs">The activities cost.</param>
        /// <param name="conditions">The condition.</param>
        /// <param name="entity">The entity to which the cost is applied.</param>
        /// <param name="activityId">The ID of the activity. does not equal the skill id.</param>
        /// <param name="skillConfiguration">The Id of the skill activating this activity. does not equal the activity id. Might be 0 in cases, where there isn't any skill but only an activity.</param>
        /// <param name="preCosts">Costs already paid, e.g. for a multistep activity.</param>
        /// <param name="executingEntity">The executing entity is the entity actually executing the costs.</param>
        /// <param name="targetAreaId">The Id of the target area. zero if there isn't a named target area.</param>
        /// <returns>Combined evaluation result of condition and cost. For convenience also includes a combined cost of already done and to-be-done costs as well as a combined modificator regarding this skill.</returns>
        BaseCostsAndConditionsEvaluationResult EvaluateBaseCostsAndConditions(IActivityCost<ActivityParameters> costs, ICondition<ActivityParameters> conditions, Entity entity, int activityId, int skillConfiguration, GameLogic.Costs.ActionCost preCosts, Entity executingEntity, int targetAreaId = 0);
    }
}
