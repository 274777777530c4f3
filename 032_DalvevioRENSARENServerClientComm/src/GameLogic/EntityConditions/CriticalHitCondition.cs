/*
 * Entity condition that holds only when the source workspace recorded a critical hit on the target
 * position; any other hit quality fails.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityConditions
{
    public class CriticalHitCondition : AnEntityCondition
    {
        public override bool IsFulfilledBy(EntityCalculationParameters context)
        {
            if (context.SourceWorkspace.TargetPositionHitQuality == HitQuality.CriticalHit)
                return true;
            return false;
        }
    }
}
