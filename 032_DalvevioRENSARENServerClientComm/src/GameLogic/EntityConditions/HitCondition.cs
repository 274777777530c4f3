/*
 * Hit test usable both as an entity condition and as a source condition. Each overload reads its
 * parameters' source workspace hit quality for the target position and passes for any quality
 * except Miss.
 */
using Dalvevio.GameLogic.Framework;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityConditions
{
    public class HitCondition : ASourceCondition, IEntityCondition, ICondition<EntityCalculationParameters>
    {
        public HitCondition()
        {
        }

        public bool IsFulfilledBy(EntityCalculationParameters testee)
        {
            return testee.SourceWorkspace.TargetPositionHitQuality != HitQuality.Miss;
        }

        public override bool IsFulfilledBy(ActivityParameters context)
        {
            return context.SourceWorkspace.TargetPositionHitQuality != HitQuality.Miss;
        }
    }
}
