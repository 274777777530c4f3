/*
 * Passes when the source's detection component lists the target among its theoretically visible
 * entities, and fails for a source without that component. On failure it records a translated
 * no-line-of-sight detail on the parameters.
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
    public class SourceTheoreticallySeesTargetCondition : AnEntityCondition
    {
        [UsedImplicitly]
        public SourceTheoreticallySeesTargetCondition()
        {
        }

        public override bool IsFulfilledBy(EntityCalculationParameters context)
        {
            // The workspace is flagged as using line of sight before the check, so the flag ends
            // up set whether the condition passes or fails.
            context.SourceWorkspace.UsesLineOfSight = true;

            if (
                !context.Source.TryGetComponent(out DetectionComponent detectionComponent)
                || !detectionComponent.TheoreticallyVisibleEntities.Contains(context.Target))
            {
                var failMessage = LocalizationManager.Translate("FailedConditions.NoLineOfSight");
                context.AddFailedConditionDetail(detail: failMessage);
                return false;
            }

            return true;
        }
    }
}
