using Dalvevio.Core.Compatibility.Promises;
using System;

namespace Dalvevio.Unity.Timelines.Interfaces {
    /// <summary>
    /// Creates timelines by identifier through a promise; onTimelineFinished runs when the created
    /// timeline finishes.
    /// </summary>
    public interface IAsyncTimelineFactory<in TIdentifier> {
        IPromise<ITimeline> StartCreate(TIdentifier identifier, object environment, Action onTimelineFinished);

        void Destroy(ITimeline timeline);
    }
}
