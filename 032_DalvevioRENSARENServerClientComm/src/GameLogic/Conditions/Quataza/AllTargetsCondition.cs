/*
 * Requires the nested entity condition to hold for every target in the activity's target
 * workspaces. It fails when there are no targets, when the nested condition is missing (logged as
 * an error), or on the first target that is rejected.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.GameLogic.Framework;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using RENSAREN.Core.Compatibility.Logging;
using System.Linq;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions.Quataza
{
    public class AllTargetsCondition : ASourceCondition
    {
        //----------------------------------------------------------------------------
        public ICondition<EntityCalculationParameters> Condition { get; set; }

        //----------------------------------------------------------------------------
        [UsedImplicitly]
        public AllTargetsCondition() { }

        //----------------------------------------------------------------------------
        public override bool IsFulfilledBy(ActivityParameters activityParameters)
        {
            // With no targets the result is false, so the loop's vacuous true is never returned
            // for an empty set.
            if (!activityParameters.TargetWorkspaces.Any())
            {
                return false;
            }

            // A null Condition is logged and reported as unfulfilled instead of throwing inside
            // the loop.
            if (Condition == null)
            {
                Logger.Default.Error(string.Format("{0}: {1} is null!", nameof(AllTargetsCondition), nameof(Condition)));
                return false;
            }

            foreach (var target in activityParameters.TargetWorkspaces.GetTargets())
            {
                // Each target is paired with the full activity parameters; the first rejection
                // stops the scan.
                if (!Condition.IsFulfilledBy(new EntityCalculationParameters(target, activityParameters)))
                {
                    return false;
                }
            }

            // Reached only when a non-empty target set passed completely.
            return true;
        }
    }
}
