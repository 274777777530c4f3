/*
 * Entity condition that passes when target and source are the same entity, decided by comparing
 * their Id values.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityConditions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions
{
    public class TargetIsSourceEntityCondition : AnEntityCondition
    {
        public override bool IsFulfilledBy(EntityCalculationParameters context)
        {
            return context.Target.Id == context.Source.Id;
        }
    }
}
