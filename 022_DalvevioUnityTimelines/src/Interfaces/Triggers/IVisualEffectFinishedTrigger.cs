namespace Dalvevio.Unity.Timelines.Interfaces.Triggers {
    /// <summary>
    /// Starts its effect when another effect of the timeline reports that it finished.
    /// </summary>
    public interface IVisualEffectFinishedTrigger: ITimelineTrigger {
        IVisualEffect EffectToFinish { get; }
    }
}
