/*
 * Passes when the target is the last entry in the source's nearby visible agents. An empty list or
 * a missing detection component fails.
 */
using System.Linq;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityConditions
{
    public class TargetIsRecentNearDetection : AnEntityCondition
    {
        public TargetIsRecentNearDetection()
        {
        }

        public override bool IsFulfilledBy(EntityCalculationParameters context)
        {
            if (
                context.Source.TryGetComponent(out DetectionComponent detectionComponent)
                && detectionComponent.VisibleAgentsNear.Count() > 0
                && detectionComponent.VisibleAgentsNear.Last() == context.Target)
            {
                return true;
            }

            return false;
        }
    }
}
