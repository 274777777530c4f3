/*
 * Tracks a group of timelines and destroys them through the factory once two conditions hold:
 * DestroyAll has been requested, and every added timeline has reported finishing. Whichever of
 * DestroyAll or the last OnTimelineFinish comes second triggers the destruction, after which
 * ReadyForRemoval is set.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Dalvevio.Unity.Timelines;
using Dalvevio.Unity.Timelines.Interfaces;
using UnityEngine;

namespace RENSAREN.Client.Visualization {
    public class TimelineContainer : ITimelineContainer {
        private readonly IAsyncTimelineFactory<string> mTimelineFactory;
        private int mTimelinesFinished;
        private bool mDestroyTimelines;
        public bool ReadyForRemoval { get; private set; }

        private readonly List<ITimeline> mTimelines = new List<ITimeline>();

        public TimelineContainer(IAsyncTimelineFactory<string> timelineFactory) {
            mTimelineFactory = timelineFactory;
        }

        public void Add(ITimeline timeline) {
            mTimelines.Add(timeline);
        }

        public void OnTimelineFinish() {
            mTimelinesFinished++;

            // For example, with three timelines and DestroyAll already called, the third finish
            // makes the count 3, which equals the list size, and all three are destroyed.
            if (mDestroyTimelines && AllTimelinesComplete)
                Destroy();
        }

        /// <summary>
        /// Calls to this method are compiled out unless the VERBOSE symbol is defined.
        /// </summary>
        [Conditional("VERBOSE")]
        void LogWarning(string message) {
            UnityEngine.Debug.LogWarning(string.Format("TimelineContainer.cs:{1}: {0}", message, GetType().Name));
        }

        private bool AllTimelinesComplete {
            get { return mTimelinesFinished == mTimelines.Count; }
        }

        public void DestroyAll() {
            mDestroyTimelines = true;

            // An empty container counts as complete, so it is destroyed at once.
            if (AllTimelinesComplete)
                Destroy();
        }

        private void Destroy() {
            // Cast throws if an added timeline is not of the concrete Timeline type.
            foreach (Timeline timeline in mTimelines.Cast<Timeline>())
                mTimelineFactory.Destroy(timeline);

            mTimelines.Clear();

            ReadyForRemoval = true;
        }
    }
}
