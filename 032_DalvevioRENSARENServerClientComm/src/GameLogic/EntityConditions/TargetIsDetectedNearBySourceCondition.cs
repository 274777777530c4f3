/*
 * Passes when the source's detection component includes the target among its nearby visible
 * agents. Otherwise, including when the source has no detection component, it adds a translated
 * no-line-of-sight failure detail and fails.
 */
using System;
using System.Linq;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using RENSAREN.Core.Compatibility.Math;
using RENSAREN.Core.Compatibility.Gameplay.Dialogs.LocalizationManagment;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityConditions
{
    public class TargetIsDetectedNearBySourceCondition : AnEntityCondition
    {
        [UsedImplicitly]
        public TargetIsDetectedNearBySourceCondition()
        {
        }

        public override bool IsFulfilledBy(EntityCalculationParameters context)
        {
            // Set before the test, so the workspace is flagged for line of sight on both outcomes.
            context.SourceWorkspace.UsesLineOfSight = true;

            if (context.Source.TryGetComponent(out DetectionComponent detectionComponent)
                && detectionComponent.VisibleAgentsNear.Contains(context.Target))
            {
                return true;
            }
            var failMessage = LocalizationManager.Translate("FailedConditions.NoLineOfSight");
            context.AddFailedConditionDetail(detail: failMessage);
            return false;
        }
    }
}
