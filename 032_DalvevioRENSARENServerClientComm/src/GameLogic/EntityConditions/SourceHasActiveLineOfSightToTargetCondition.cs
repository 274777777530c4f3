using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities; // Namespace for entity definitions
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map; // Namespace for map utilities
using RENSAREN.Core.Compatibility.Gameplay.Dialogs.LocalizationManagment; // Namespace for dialog localization

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityConditions
{
    /// <summary>
    /// Condition to check if the source entity has an active line of sight to the target entity.
    /// </summary>
    public class SourceHasActiveLineOfSightToTargetCondition : AnEntityCondition
    {

        [UsedImplicitly]
        public SourceHasActiveLineOfSightToTargetCondition()
        {
        }

        /// <summary>
        /// Evaluates whether the source entity has an active line of sight to the target entity.
        /// </summary>
        /// <param name="context">The parameters used for evaluation.</param>
        /// <returns>True if the source entity has an active line of sight to the target entity; otherwise, false.</returns>
        public override bool IsFulfilledBy(EntityCalculationParameters context)
        {
            context.SourceWorkspace.UsesLineOfSight = true; // Marks the use of line of sight for evaluation

            // Unlike the team field-of-view check, no cached visibility list is used here; the
            // evaluator is asked directly each time.
            if (LineOfSightEvaluatorExtensions.EntitySeesEntityWithSideStepping(
                context.GameworldInstance.LineOfSightEvaluator,
                context.Source,
                context.Target
            )) // Evaluates line of sight considering side-stepping
                return true;

            // The reason is added only on failure, so the caller can show why the action is
            // unavailable.
            string failedConditionReason = LocalizationManager
                .Translate("FailedConditions.NoLineOfSight"); // Constructs the reason for failure
            context.AddFailedConditionDetail(failedConditionReason); // Adds failed condition detail

            return false; // Returns false if no active line of sight is found
        }
    }
}
