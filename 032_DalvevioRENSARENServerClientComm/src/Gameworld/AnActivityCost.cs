/*
 * Base for activity costs that check, deduct and price themselves against activity parameters, and
 * that can also act as a calculation relevant to tooltips.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld
{
    using Dalvevio.GameLogic.Framework;
    using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
    using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Costs;

    public abstract class AnActivityCost : IActivityCost<ActivityParameters>, ITooltipRelevantCalculation
    {
        public abstract bool CanBeAffordedBy(ActivityParameters context);

        public abstract void DeductFrom(ActivityParameters context);

        public abstract ActionCost GetActionCost(ActivityParameters context);

        /// <summary>
        /// Lets a cost be tested like a condition: fulfilled means affordable, with no separate
        /// rule.
        /// </summary>
        public bool IsFulfilledBy(ActivityParameters testee)
        {
            return this.CanBeAffordedBy(testee);
        }

        /// <summary>
        /// Adds nothing to tooltips unless a subclass overrides it.
        /// </summary>
        public virtual void UpdateTooltipInformations(TooltipCollectorParameters parameters)
        {
        }

        public override string ToString()
        {
            return this.GetType().Name;
        }
    }
}
