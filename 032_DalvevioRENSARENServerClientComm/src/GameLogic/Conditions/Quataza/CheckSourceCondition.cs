/*
 * Evaluates an inner entity condition with the activity's source entity as its subject. When the
 * activity is only being checked for base costs and conditions, inner conditions that do not
 * implement IBaseCondition are skipped and count as passed.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityConditions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using RENSAREN.Core.Compatibility.Logging;
using System.Diagnostics.CodeAnalysis;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions.Quataza
{
    public class CheckSourceCondition : ASourceCondition, IBaseCondition
    {
        //----------------------------------------------------------------------------
        public AnEntityCondition InnerCondition { get; set; }
        //----------------------------------------------------------------------------
        [UsedImplicitly]
        public CheckSourceCondition() { }

        //----------------------------------------------------------------------------
        public override bool IsFulfilledBy(ActivityParameters activityParameters)
        {
            Entity source = activityParameters.Source;
            // Without a source there is nothing to test, so the result is false.
            if (source == null)
            {
                return false;
            }

            if (InnerCondition == null)
            {
                // Reported on the debug logger, unlike the source-less case, which fails silently.
                Logger.Debug.Error(string.Format("{0}.{1}(): {2} is null!", nameof(CheckSourceCondition), nameof(IsFulfilledBy), nameof(InnerCondition)));
                return false;
            }

            EntityCalculationParameters parameters = new EntityCalculationParameters(source, activityParameters);
            if (activityParameters.Usage == ActivityUsage.BaseCostsAndConditions)
           {
                // Example: during BaseCostsAndConditions an inner condition lacking IBaseCondition
                // returns true without being evaluated, while one that implements it is evaluated
                // normally.
                return !(InnerCondition is IBaseCondition) || InnerCondition.IsFulfilledBy(parameters);
            }

            // Every other usage evaluates the inner condition unconditionally.
            return InnerCondition.IsFulfilledBy(parameters);
        }
    }
}
