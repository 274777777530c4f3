namespace Dalvevio.Unity.Timelines.Interfaces.Triggers {
    /// <summary>
    /// Starts its effect this many seconds after the timeline starts.
    /// </summary>
    public interface ITimeoffsetTrigger: ITimelineTrigger {
        float OffsetInSeconds { get; }
    }
}
