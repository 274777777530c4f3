using System;

namespace Dalvevio.Unity.Timelines.Interfaces {
    /// <summary>
    /// Creates timelines by identifier at once; null when the timeline cannot be made.
    /// </summary>
    public interface ITimelineFactory<in TIdentifier> {
        ITimeline Create(TIdentifier identifier, object programmingEnvironment, Action finishedCallack);

        void Destroy(ITimeline timeline);
    }
}
