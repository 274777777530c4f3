/*
 * Builds the next activity's parameters by copying the input and keeping its chain workspace. It
 * moves the input's target and target core into the source fields and sets this step's activity
 * id, while the target fields stay unchanged.
 */
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;

namespace RENSAREN.ServerClientCommons.Gameworld
{
    public class SubsequentActivityWithTargetAsNewSource : ASubsequentActivity
    {
        public SubsequentActivityWithTargetAsNewSource(ulong activityId) : base(activityId)
        { 
        }

        public override ActivityParameters TransformActivityParameters(ActivityParameters input)
        {
            return new ActivityParametersBuilder(input)
                .WithActivityChainWorkspace(input.ActivityChainWorkspace)
                .WithSource(input.Target)
                .WithSourceCore(input.TargetCore)
                .WithActivityId(ActivityID)
                .Build();
        }
    }
}
