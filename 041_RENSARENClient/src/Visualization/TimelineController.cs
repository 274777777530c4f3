/*
 * Keeps one timeline container per Guid and routes timeline creation through the async factory.
 * CreateTimeline registers a container for an unseen id, creates the timeline and adds it to that
 * container. The timeline's finish delegate calls the container's handler and then the caller's
 * callback. DestroyTimelineContainer destroys a container's timelines and then prunes every
 * container that is ready for removal.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.Unity.Timelines.Interfaces;
using RENSAREN.Client.Interfaces.Visualization.Agents;
using RENSAREN.Core.Compability.Interfaces.Timing;
using RENSAREN.Core.Compability.Timing;
using RENSAREN.UnityCommons.Effects;
using UnityEngine;
using GlobalTime = UnityEngine.Time;

namespace RENSAREN.Client.Visualization
{
    public class TimelineController: ITimelineController
    {
        private readonly IAsyncTimelineFactory<string> mTimelineFactory;
        private readonly Dictionary<Guid, ITimelineContainer> mTimelineContainers;

        public TimelineController(IAsyncTimelineFactory<string> timelineFactory)
        {
            mTimelineFactory = timelineFactory;
            mTimelineContainers = new Dictionary<Guid, ITimelineContainer>(new AotCompatibleComparer<Guid>());
        }

        public void RegisterTimelineContainer(Guid id)
        {
            // A second registration for the same id throws rather than replacing the existing
            // container.
            if(mTimelineContainers.ContainsKey(id)) throw new InvalidOperationException(string.Format("Tried to add timelineContainer for '{0}' twice", id));
            mTimelineContainers.Add(id, new TimelineContainer(mTimelineFactory));
        }
        
        public ITimeline CreateTimeline(Guid id, VisualActivityParameters parameters, string timelinePrefabPath, Action callback)
		{
            if (!mTimelineContainers.ContainsKey(id)) RegisterTimelineContainer(id);

            // Value is read immediately, so this relies on the factory resolving the promise
            // before StartCreate returns, as TimelineFactory does on every path.
            var timeline = mTimelineFactory.StartCreate(timelinePrefabPath, parameters, mTimelineContainers[id].OnTimelineFinish + callback).Value;
            mTimelineContainers[id].Add(timeline);
		    return timeline;
		}

        public void DestroyTimelineContainer(Guid id)
        {
            // Unknown ids are ignored.
            if (!mTimelineContainers.ContainsKey(id)) return;
            mTimelineContainers[id].DestroyAll();
            // Pruning covers every container, not only this id. A container that is not yet ready
            // for removal stays registered.
            RemoveFinishedTimelineContainers();
        }

        private void RemoveFinishedTimelineContainers()
        {
            var idsToRemove = mTimelineContainers.Where(c => c.Value.ReadyForRemoval).Select(c => c.Key).ToList();
            foreach (var key in idsToRemove) mTimelineContainers.Remove(key);
        }
    }
}
