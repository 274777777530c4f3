/*
 * Mission build step run by Execute, with a settable finished callback.
 */
using System;

namespace RENSAREN.Client.Mission.ResourceLoading
{
    public interface IMissionBuildStep
    {
        void SetFollowingState( Action onFinishedCallback );
        void Execute();
    }
}
