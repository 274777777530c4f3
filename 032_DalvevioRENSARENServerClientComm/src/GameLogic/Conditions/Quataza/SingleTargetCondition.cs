/*
 * Passes only when the activity has exactly one target and the nested entity condition accepts it.
 * A missing nested condition is logged as an error and fails.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using RENSAREN.Core.Compatibility.Logging;
using Dalvevio.GameLogic.Framework;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions.Quataza
{
    public class SingleTargetCondition : ASourceCondition
    {
        //----------------------------------------------------------------------------
        public ICondition<EntityCalculationParameters> Condition { get; set; }

        //----------------------------------------------------------------------------
        [UsedImplicitly]
        public SingleTargetCondition() { }

        //----------------------------------------------------------------------------
        public override bool IsFulfilledBy(ActivityParameters activityParameters)
        {
            // The null check comes before the count, so a misconfiguration is logged even when the
            // target count is wrong.
            if (Condition == null)
            {
                Logger.Default.Error(string.Format("{0}: {1} is null!", nameof(SingleTargetCondition), nameof(Condition)));
                return false;
            }

            // Zero targets and two or more targets both fail; for example, a target count of 2
            // returns false without evaluating either target.
            if (activityParameters.TargetWorkspaces.Count() != 1)
            {
                return false;
            }

            // The count is known to be 1 here, so First cannot hit an empty sequence.
            var target = activityParameters.TargetWorkspaces.GetTargets().First();

            return Condition.IsFulfilledBy(new EntityCalculationParameters(target, activityParameters));
        }
    }
}
