/*
 * Condition that negates an inner condition, with one exception for base cost and condition
 * checks.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.GameLogic.Framework;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic
{
    public class NotCondition : ASourceCondition, IBaseCondition
    {
        public ICondition<ActivityParameters> InnerCondition { get; set; }

        [UsedImplicitly]
        public NotCondition()
        {
        }

        /// <summary>
        /// During a BaseCostsAndConditions check, an inner condition that is not itself an
        /// IBaseCondition is ignored by returning true, so negating it cannot block the base check.
        /// In every other case the inner result is inverted, so InnerCondition must be set before
        /// use.
        /// </summary>
        public override bool IsFulfilledBy(ActivityParameters context)
        {
            // ReSharper disable CompareNonConstrainedGenericWithNull
            if (context != null && context.Usage == ActivityUsage.BaseCostsAndConditions && !(InnerCondition is IBaseCondition))
                return true;
            // ReSharper restore CompareNonConstrainedGenericWithNull

            return !InnerCondition.IsFulfilledBy(context);
        }

        public override string ToString()
        {
            return $"Not({InnerCondition})";
        }
    }
}
