/*
 * Runs one timeline for one visual entity and exposes its steps as visualization items.
 * CreateAndStartTimeline comes first: it creates the timeout wait task, builds the timeline
 * through its own TimelineController, and returns a queue that hands the timeline to the entity
 * and starts it. WaitToPlay then waits on that task. The task is finished by
 * ActuallyDestroyTimeline when the timeline completes, or earlier through the parameters'
 * premature-finish callback.
 */
using System;
using System.Diagnostics;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.Unity.Timelines.Interfaces;
using RENSAREN.Client.Interfaces.Visualization;
using RENSAREN.Client.Interfaces.Visualization.Agents;
using RENSAREN.Client.Interfaces.Visualization.Storyboards.VisualizationProcessing;
using RENSAREN.Client.Visualization.Storyboards.VisualizationProcessing;
using RENSAREN.Client.Visualization.Storyboards.VisualizationProcessing.VisualizationItems;
using RENSAREN.Core.Compability.Interfaces.Timing;
using RENSAREN.Core.Compability.Logging;
using RENSAREN.Core.Compability.Timing;
using RENSAREN.UnityCommons.Effects;
using Logger = RENSAREN.Core.Compability.Logging.Logger;

namespace RENSAREN.Client.Visualization
{
    public class TimelineScope
    {
        private readonly Interfaces.Visualization.Agents.IVisualEntity mVisualEntity;
        private readonly IAsyncTimelineFactory<string> mTimelineFactory;
        private readonly int mTimeout;
        private ITimeline mTimeline;
        private WaitForCallbackTask mWaitForCallback;
        private TimelineEventListener mTimelineEventListener;

        private readonly ITimelineController mTimelineController;
        private Guid mGuid;
        private bool mWasPrematurelyFinished;

        [Conditional("VERBOSE")]
        void LogInfo(string message)
        {
            Logger.Info("TimelineScope.cs:{0}", message);
        }

        public TimelineScope(Interfaces.Visualization.Agents.IVisualEntity visualEntity, IAsyncTimelineFactory<string> timelineFactory, int timeout)
        {
            mVisualEntity = visualEntity;
            mTimelineFactory = timelineFactory;
            mTimeout = timeout;
            mTimelineController = new TimelineController(mTimelineFactory);
        }

        public IVisualizationItem CreateAndStartTimeline(VisualActivityParameters visualActivityParameters, string timelinePrefabPath)
		{
            // The wait task is replaced on every call, so each call starts a fresh timeout.
            mWaitForCallback = new WaitForCallbackTask(mTimeout, string.Format("Timeline '{0}' of '{2}' timed out after {1} seconds", timelinePrefabPath, mTimeout, mVisualEntity.Name));
            mGuid = new Guid();

            if (visualActivityParameters != null)
            {
                // Lets whoever holds the parameters end the wait before the timeline finishes.
                visualActivityParameters.PrematureFinishCallback = mWaitForCallback.Finish;
            }

            if (string.IsNullOrEmpty(timelinePrefabPath))
            {
                Logger.Error("TimelineScope-CreateAndStartTimeline: timelinePrefabPath is null or empty");
                // The wait task already exists at this point, so WaitToPlay can still be used
                // after this early return.
                return new VisualizationQueue();
            }

            // ActuallyDestroyTimeline runs as the finish callback, after the container's own
            // handler.
            mTimeline = mTimelineController.CreateTimeline(mGuid, visualActivityParameters, timelinePrefabPath, ActuallyDestroyTimeline);

            if (!(mVisualEntity is IVisualAgent) && !(mVisualEntity is IVisualCore))
                Logger.Warning("The Interfaces.Visualization.Agents.IVisualEntity named {0} is not an IVisualAgent! It is instead {1}", mVisualEntity.Name, mVisualEntity.GetType());

            // The listener is built once the timeline exists, so it has a timeline to forward
            // animation events to.
            mTimelineEventListener = new TimelineEventListener(mTimeline, mVisualEntity);
			// Both steps are deferred until the returned queue runs. The entity receives the
			// timeline before the timeline starts.
			return new VisualizationQueue()
				.ThenDo(() => mVisualEntity.SetTimeline(mTimeline))
                .ThenDo(() => mTimeline.StartTimeline());
		}

        public IVisualizationItem FireEvent(string tag)
        {
            // mTimeline is read when the item runs, not when the item is created.
            return new ActionAsVisualizationItem(() => mTimeline.FireEvent(tag));
        }

        private void ActuallyDestroyTimeline()
        {
            // Finishing the wait first releases WaitToPlay. Then the timeline is reset, the
            // listener is detached and this scope's container is destroyed.
            mWaitForCallback.Finish();
            mTimeline.ResetAndDeactivate();
            mTimelineEventListener.UnSubScribe();
            mTimelineController.DestroyTimelineContainer(mGuid);
        }

        public IVisualizationItem WaitToPlay(IUpdateDispatcher updateDispatcher)
        {
            // mWaitForCallback is read when WaitToPlay is called, so CreateAndStartTimeline must
            // have run first.
            return new VisualizationQueue()
                .Then(new UpdatableTaskVisualizationItem(updateDispatcher, mWaitForCallback))
                .ThenDo(() => mWasPrematurelyFinished = true);
        }
	}
}
