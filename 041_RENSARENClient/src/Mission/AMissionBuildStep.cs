using System;
using RENSAREN.Client.Mission.ResourceLoading;

namespace RENSAREN.Client.Mission
{
    /// <summary>
    /// Base for one build step of a campaign mission; the step that follows is set through
    /// SetFollowingState and called via OnFinishedCallback. The online client's steps derive from
    /// RENSAREN.Client.Mission.ResourceLoading.AMissionBuildStep.
    /// </summary>
    public abstract class AMissionBuildStep : IMissionBuildStep
    {
        protected Action OnFinishedCallback { get; set; }
        protected MissionBuilderContext Context { get; set; }

        protected AMissionBuildStep(MissionBuilderContext context)
        {
            Context = context;
        }

        public void SetFollowingState(Action onFinishedCallback)
        {
            OnFinishedCallback = onFinishedCallback;
        }

        public abstract void Execute();
    }
}
