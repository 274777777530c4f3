/*
 * Builds two line-of-sight endpoints from the activity parameters and leaves the decision to the
 * gameworld instance's evaluator. The result is whatever that evaluator returns for the given
 * range.
 */
using RENSAREN.Core.Compatibility.Math;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityConditions
{
    /// <summary>
    /// Tests line of sight from the source's grid position to the target position, limited by the
    /// source's TriggerDetectionRange status value.
    /// </summary>
    public class TargetIsInTriggerDetectionRange : ASourceCondition
    {
        public TargetIsInTriggerDetectionRange()
        {
        }

        public override bool IsFulfilledBy(ActivityParameters context)
        {
            // The int cast truncates the status value, so a range of 3.9 becomes 3.
            int viewedTriggerDetectionRange = (int) context.Source.GetStatusValueOrDefault(Gameworld.GameLogicIDs.ItemStatusValues.TriggerDetectionRange);
            ILineOfSightEvaluator lineOfSightEvaluator = context.GameworldInstance.LineOfSightEvaluator;
            // The source endpoint uses a fixed height of 1, while the target's height comes from
            // the target-selection entity at its root.
            EntityHeight sourceHeight = new EntityHeight(1);
            EntityHeight targetHeight = Physique.GetEntityHeightAtRoot(context.EntityForTargetSelection);
            LosEntity source = new LosEntity(context.Source.GetAgentGridPosition(), sourceHeight);
             LosEntity target = new LosEntity(context.TargetPosition, targetHeight);
            return lineOfSightEvaluator.Evaluate(
                source,
                target,
                viewedTriggerDetectionRange);
        }
    }
}
