/*
 * Base for cost types that only check affordability: deduction does nothing and the reported cost
 * is an empty ActionCost, both sealed so subclasses cannot change them.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TriggerActivity;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Costs
{
    public abstract class AnActivityCostPreview : AnActivityCost
    {
        public sealed override void DeductFrom(ActivityParameters context)
        {
        }

        public sealed override ActionCost GetActionCost(ActivityParameters context)
        {
            return new ActionCost();
        }
    }
}
