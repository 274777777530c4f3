using Dalvevio.Unity.Timelines.Interfaces.Debugging;
using System.Collections.Generic;

namespace Dalvevio.Unity.Timelines.Interfaces {
    /// <summary>
    /// A timeline as its effects and owners see it: started once, driven by named events and by
    /// effects reporting back, and reset for the next run.
    /// </summary>
    public interface ITimeline {
        IDebugEventStream DebugEvents { get; }

        IEnumerable<string> AvailableEvents { get; }

        void StartTimeline();

        void FireEvent(string tag);

        void EffectFinished(IVisualEffect triggeringEffect);

        /// <summary>
        /// Tells the owner that the whole timeline is done.
        /// </summary>
        void Finished();

        void ResetAndDeactivate();

        T Get<T>() where T: class;
    }
}
