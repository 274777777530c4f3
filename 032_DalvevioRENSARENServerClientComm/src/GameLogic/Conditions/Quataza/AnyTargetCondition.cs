/*
 * Passes when the nested entity condition holds for at least one target in the activity's target
 * workspaces. It fails on an empty target set, on a missing nested condition (logged as an error),
 * or when no target matches.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using RENSAREN.Core.Compatibility.Logging;
using Dalvevio.GameLogic.Framework;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions.Quataza
{
    public class AnyTargetCondition : ASourceCondition
    {
        //----------------------------------------------------------------------------
        public ICondition<EntityCalculationParameters> Condition { get; set; }

        //----------------------------------------------------------------------------
        [UsedImplicitly]
        public AnyTargetCondition() { }

        //----------------------------------------------------------------------------
        public override bool IsFulfilledBy(ActivityParameters activityParameters)
        {
            // An empty target set fails before the nested condition is even inspected.
            if (!activityParameters.TargetWorkspaces.Any())
            {
                return false;
            }

            // A null Condition is logged and treated as unfulfilled.
            if (Condition == null)
            {
                Logger.Default.Error(string.Format("{0}: {1} is null!", nameof(AnyTargetCondition), nameof(Condition)));
                return false;
            }

            foreach (var target in activityParameters.TargetWorkspaces.GetTargets())
            {
                // The first target that satisfies the condition ends the search with true.
                if (Condition.IsFulfilledBy(new EntityCalculationParameters(target, activityParameters)))
                {
                    return true;
                }
            }

            // Every target was checked and rejected.
            return false;
        }
    }
}
