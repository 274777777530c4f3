namespace Dalvevio.Unity.Timelines.Interfaces {
    /// <summary>
    /// One effect of a timeline; it reports back through owningTimeline.EffectFinished when done.
    /// </summary>
    public interface IVisualEffect {
        void Execute(ITimeline owningTimeline, object programmingEnvironment);

        /// <summary>
        /// Undoes what Execute did, so the timeline can run again.
        /// </summary>
        void ResetAndDeactivate();
    }
}
