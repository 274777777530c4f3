namespace Dalvevio.Unity.Timelines.Interfaces.Triggers {
    /// <summary>
    /// Starts its effect when the timeline is given this event name through FireEvent.
    /// </summary>
    public interface IEventReachedTrigger: ITimelineTrigger {
        string Event { get; }
    }
}
