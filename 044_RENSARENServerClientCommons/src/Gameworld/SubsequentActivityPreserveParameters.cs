/*
 * Builds the next activity's parameters from the incoming ones with this step's activity id,
 * optionally overriding target or source with values from a parameter set captured at
 * construction. The two flags act independently and can both apply; any field not overridden comes
 * from the incoming parameters.
 */
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;

namespace RENSAREN.ServerClientCommons.Gameworld
{
    public class SubsequentActivityPreserveParameters : ASubsequentActivity
    {
        private readonly ActivityParameters mPreservedParameters;
        private readonly bool mPreserveTarget;
        private readonly bool mTargetAsNewSource;

        public SubsequentActivityPreserveParameters(ulong activityID, ActivityParameters preservedParameters, bool preserveTarget, bool targetAsNewSource) : base(activityID)
        {
            mPreservedParameters = preservedParameters;
            mPreserveTarget = preserveTarget;
            mTargetAsNewSource = targetAsNewSource;
        }

        public override ActivityParameters TransformActivityParameters(ActivityParameters activityParameters)
        {
            var builder = new ActivityParametersBuilder(activityParameters).WithActivityId(ActivityID);

            if (mPreserveTarget)
            {
                // Target, target core and target position all come from the captured set, not from
                // the incoming one.
                builder.WithTarget(mPreservedParameters.Target)
                    .WithTargetCore(mPreservedParameters.TargetCore)
                    .WithTargetPosition(mPreservedParameters.TargetPosition);
            }

            if (mTargetAsNewSource)
            {
                // The captured target becomes the source, so the next activity starts from where
                // the earlier one aimed.
                builder.WithSource(mPreservedParameters.Target)
                    .WithSourceCore(mPreservedParameters.TargetCore);
            }

            return builder.Build();
        }
    }
}
