/*
 * Passes when the target belongs to the same team as the source, as decided by the target's
 * IsSameTeamAs check against the source.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityConditions
{
    public class TargetIsSameTeamCondition : AnEntityCondition
    {
        public TargetIsSameTeamCondition()
        {
        }

        public override bool IsFulfilledBy(EntityCalculationParameters context)
        {
            return context.Target.IsSameTeamAs(context.Source);
        }
    }
}
