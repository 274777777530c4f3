/*
 * Exact complement of the hit test: both the entity overload and the activity overload pass only
 * when the source workspace's target position hit quality is Miss. For the same workspace, exactly
 * one of the two conditions therefore holds.
 */
using Dalvevio.GameLogic.Framework;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityConditions
{
    public class MissCondition : ASourceCondition, IEntityCondition, ICondition<EntityCalculationParameters>
    {
        public MissCondition()
        {
        }

        public bool IsFulfilledBy(EntityCalculationParameters testee)
        {
            return testee.SourceWorkspace.TargetPositionHitQuality == HitQuality.Miss;
        }

        public override bool IsFulfilledBy(ActivityParameters context)
        {
            return context.SourceWorkspace.TargetPositionHitQuality == HitQuality.Miss;
        }
    }
}
