using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using RENSAREN.Core.Compatibility.Gameplay.Dialogs.LocalizationManagment;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityConditions
{
    /// <summary>
    /// Condition to check if the source entity can see the target entity via squad sight.
    /// </summary>
    public class SourceSeesTargetViaSquadSightCondition : AnEntityCondition
    {
        [UsedImplicitly]
        public SourceSeesTargetViaSquadSightCondition()
        {
        }

        /// <summary>
        /// Evaluates whether the source entity can see the target entity via squad sight.
        /// </summary>
        /// <param name="context">The parameters used for evaluation.</param>
        /// <returns>True if the source entity can see the target entity via squad sight; otherwise, false.</returns>
        public override bool IsFulfilledBy(EntityCalculationParameters context)
        {
            // Mark entity to use line of sight for evaluation
            context.SourceWorkspace.UsesLineOfSight = true;

            // Check if the source entity has a detection component and squad sight visibility
            if (!context.Source.TryGetComponent(out DetectionComponent dc)
                || !context.Source.TryGetComponent(out SquadSightComponent ssc) ||!dc.VisibleSquadSightAgents.Contains(context.Target))
            {

                // Add failed condition detail if the target entity is not in squad sight
                string failedConditionReason = LocalizationManager.Translate("FailedConditions.NoLineOfSight");
                // The failure reason is the same key as for plain line of sight.
                context.AddFailedConditionDetail(failedConditionReason);

                return false;
            }

            return true;
        }
    }
}
