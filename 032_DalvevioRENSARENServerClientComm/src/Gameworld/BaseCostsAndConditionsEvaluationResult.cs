/*
 * Records whether an activity's base costs and conditions pass for given activity parameters.
 * CreateFrom evaluates both and copies the workspace's action costs. CreateSuccess and
 * CreateFailure build fixed outcomes with no costs, conditions or details.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld
{
    using System.Collections.Generic;
    using System.Linq;

    using Dalvevio.GameLogic.Framework;
    using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
    using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Costs;

    public class BaseCostsAndConditionsEvaluationResult
    {
        private BaseCostsAndConditionsEvaluationResult(IEnumerable<IActivityCost<ActivityParameters>> failedCosts, bool conditionsSuccessful, ICondition<ActivityParameters> conditions, IEnumerable<FailedConditionDetail> details)
        {
            // Success needs both no unaffordable cost and passing conditions; for example, one
            // unaffordable cost out of two gives false even when the conditions pass.
            this.WasSuccessful = !failedCosts.Any() & conditionsSuccessful;
            this.FailedCosts = failedCosts;
            this.ConditionsFailed = !conditionsSuccessful;
            this.Conditions = conditions;
            this.Details = details;
        }

        public bool WasSuccessful { get; private set; }

        public IEnumerable<IActivityCost<ActivityParameters>> FailedCosts { get; private set; }

        public bool ConditionsFailed { get; private set; }

        public ActionCost ActionCost { get; private set; }

        public ActionCost PreviousActivityCosts { get; private set; }

        public ICondition<ActivityParameters> Conditions { get; private set; }

        public IEnumerable<FailedConditionDetail> Details { get; private set; }

        public static BaseCostsAndConditionsEvaluationResult CreateFrom(IActivityCost<ActivityParameters> costs, ICondition<ActivityParameters> conditions, ActivityParameters activityParameters)
        {
            // Arguments run left to right. Unaffordable base costs are filtered and copied into an
            // array first, so Any and later reads do not call CanBeAffordedBy again. Then the
            // conditions are checked, and only after that are the failed condition details read.
            return new BaseCostsAndConditionsEvaluationResult(costs.RetrieveBaseCosts().Where(cost => !cost.CanBeAffordedBy(activityParameters)).ToArray(), conditions.IsFulfilledBy(activityParameters), conditions, activityParameters.FailedConditionDetails)
            {
                ActionCost = activityParameters.SourceWorkspace.ActivityCost,
                PreviousActivityCosts = activityParameters.SourceWorkspace.PreviousActivityCosts
            };
        }

        public static BaseCostsAndConditionsEvaluationResult CreateSuccess()
        {
            // ActionCost and PreviousActivityCosts stay unset in both fixed results.
            return new BaseCostsAndConditionsEvaluationResult(new IActivityCost<ActivityParameters>[0], true, null, null);
        }

        public static BaseCostsAndConditionsEvaluationResult CreateFailure()
        {
            return new BaseCostsAndConditionsEvaluationResult(new IActivityCost<ActivityParameters>[0], false, null, null);
        }
    }
}
