/*
 * A mission build step that is given a follow-up callback and then executed.
 */
using System;

namespace RENSAREN.Client.Interfaces.Mission.ResourceLoading
{
    public interface IMissionBuildStep
    {
        void SetFollowingState(Action onFinishedCallback);
        void Execute();
    }
}
