/*
 * Builds timelines by loading a prefab by name from Unity's Resources, instantiating it, and
 * wiring its Timeline component to the caller's environment and finish callback. The asynchronous
 * entry point wraps the same synchronous creation in a promise that is already set. Destroying a
 * timeline removes its whole instantiated game object.
 */
using System;

using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.Unity.Timelines.Interfaces;

using UnityEngine;

namespace Dalvevio.Unity.Timelines.StandardComponents
{
    public class ResourceTimelineFactory : ITimelineFactory<string>,
        IAsyncTimelineFactory<string>
    {
        public ITimeline Create (string identifier, object programmingEnvironment, Action finishedCallack)
        {
            GameObject timelineObjectResource = Resources.Load (identifier) as GameObject;
            // A failed load, or a prefab without a Timeline component, is logged and returns null
            // rather than throwing.
            if (timelineObjectResource == null)
            {
                Debug.LogError (string.Format ("Couldn't load timeline object {0}", identifier));
                return null;
            }

            GameObject timelineObject = GameObject.Instantiate (timelineObjectResource);

            var timeline = timelineObject.GetComponent<Timeline> ();
            if (timeline == null)
            {
                Debug.LogError (string.Format ("No timeline object at {0} / {1}", timelineObjectResource.name, identifier));
                return null;
            }
            timeline.ProgrammingEnvironment = programmingEnvironment;
            timeline.FinishedCallback = finishedCallack;

            return timeline;
        }

        public IPromise<ITimeline> StartCreate (string identifier, object environment, Action onTimelineFinished)
        {
            var timeline = Create (identifier, environment, onTimelineFinished);

            var timelinePromise = new Promise<ITimeline> ();
            // The promise is resolved immediately, and it holds null when creation failed.
            timelinePromise.Set (timeline);

            return timelinePromise;
        }

        public void Destroy (ITimeline timeline)
        {
            // The cast requires a Timeline, so any other ITimeline throws here.
            var timelineToDestroy = (Timeline) timeline;
            MonoBehaviour.Destroy (timelineToDestroy.gameObject);
        }
    }
}
