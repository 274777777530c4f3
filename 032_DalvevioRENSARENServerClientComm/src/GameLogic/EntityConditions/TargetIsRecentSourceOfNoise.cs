/*
 * Passes when the noisy entity of the last noise record in the source's hearing component is the
 * target. A source without hearing or without recorded noise fails, and earlier records are
 * ignored.
 */
using System.Linq;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityConditions
{
    public class TargetIsRecentSourceOfNoise : AnEntityCondition
    {
        public TargetIsRecentSourceOfNoise()
        {
        }

        public override bool IsFulfilledBy(EntityCalculationParameters context)
        {
            if (
                context.Source.TryGetComponent(out HearingComponent hearingComponent)
                && hearingComponent.NoiseDatas.Count() > 0
                && hearingComponent.NoiseDatas.Last().NoisyEntity == context.Target)
            {
                return true;
            }

            return false;
        }
    }
}
