/*
 * Entity condition that holds when the target reports being on the same team as the source, as
 * decided by the target's IsSameTeamAs.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityConditions
{
    public class IsSameTeamCondition : AnEntityCondition
    {
        public IsSameTeamCondition()
        {
        }

        public override bool IsFulfilledBy(EntityCalculationParameters context)
        {
            if (context.Target.IsSameTeamAs(context.Source))
                return true;
            return false;
        }
    }
}
