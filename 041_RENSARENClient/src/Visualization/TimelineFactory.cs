/*
 * Pools are keyed by prefab path and receive CreateTimelineObject as their builder. StartCreate
 * uses a pooled object when one is available, or else instantiates the prefab. It names the
 * object, sets the environment and finish callback on its Timeline component, and returns a
 * promise already resolved with the timeline or an ArgumentException. Destroy gives a timeline
 * back to the first pool that accepts it, and otherwise destroys its object.
 */
using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.Unity.ResourceLoading;
using Dalvevio.Unity.Timelines;
using Dalvevio.Unity.Timelines.Interfaces;
using RENSAREN.Core.Compability.Interfaces.Timing;
using RENSAREN.UnityCommons.Effects;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using Logger = RENSAREN.Core.Compability.Logging.Logger;

namespace RENSAREN.Client.Visualization
{
    /// <summary>
    /// Builds timelines from prefab paths, reusing pooled instances when a pool is registered for
    /// that path and instantiating new ones otherwise. The campaign's timelines (ITimelineFactory)
    /// come from here too, with their effects' parameters as the environment.
    /// </summary>
    public class TimelineFactory : IAsyncTimelineFactory<string>, ITimelineFactory
    {
        private readonly Dictionary<string, TimeLinePool> mTimeLinePools;
        
        public TimelineFactory(params TimeLinePool[] timeLinePools)
	    {
	        mTimeLinePools = new Dictionary<string, TimeLinePool>();
	        foreach (var timeLinePool in timeLinePools)
	        {
                timeLinePool.Initialize(CreateTimelineObject);
	            // Two pools with the same PrefabPath make Dictionary.Add throw an
	            // ArgumentException.
	            mTimeLinePools.Add(timeLinePool.PrefabPath, timeLinePool);
	        }
	    }

	    public IPromise<ITimeline> StartCreate(string identifier, object environment, System.Action onTimelineFinished)
		{
            var deferred = new Promise<ITimeline>(false);
		    GameObject timelineObject = null;

            TimeLinePool pool;
            mTimeLinePools.TryGetValue(identifier, out pool);
            // A pool that yields null falls through to creating a fresh object.
            if (pool != null) timelineObject = pool.Get();
            
            if (timelineObject == null)
            {
                timelineObject = CreateTimelineObject(identifier);
                
                if (pool != null)
                {
                    pool.SetKnown(timelineObject);
                }

                if (timelineObject == null)
                {
                    var message = string.Format("Couldn't load timeline object {0}", identifier);
                    // A load failure resolves the promise with the error instead of throwing.
                    deferred.Set(new System.ArgumentException(message));
                    return deferred;
                }
            }

            // The online environment is VisualActivityParameters, the campaign's VisualEffectParameters;
            // a missing source just leaves the name suffix empty.
            var visualActivityParameters = environment as VisualActivityParameters;
            var source = visualActivityParameters != null ? visualActivityParameters.Source?.GameObject : (environment as VisualEffectParameters)?.Source?.GameObject;
            var visualActivityParametersSourceSafeGameObjectName = source != null ? source.name : null;

		    // The name is the text after the last slash, a colon, and the source's name, so
		    // "Fx/Hit" with source "Agent" becomes "Hit:Agent". Without a slash, LastIndexOf gives
		    // -1 and the whole identifier is kept. Without a source the name ends in a bare colon.
		    timelineObject.name = string.Format("{0}:{1}", identifier.Substring(identifier.LastIndexOf("/", System.StringComparison.Ordinal) + 1),visualActivityParametersSourceSafeGameObjectName);
		    var timeline = timelineObject.GetComponent<Timeline>();

		    if (timeline == null)
            {
                var message = string.Format("No timeline object at {0} ", identifier);
                deferred.Set(new System.ArgumentException(message));
                return deferred;
            }
		    timeline.ProgrammingEnvironment = environment;
		    timeline.FinishedCallback = onTimelineFinished;
			// Adding an empty lambda keeps FinishedCallback non-null even when onTimelineFinished
			// is null.
			timeline.FinishedCallback += () => {};
		    deferred.Set(timeline);
		    return deferred;
		}
        
        /// <summary>
        /// The callback is handed the timeline that finished.
        /// </summary>
        public IPromise<ITimeline> Create(string identifier, VisualEffectParameters parameters, System.Action<ITimeline> onTimelineFinished)
        {
            IPromise<ITimeline> timeline = null;
            // The lambda reads the local only when the timeline finishes, after the assignment has
            // completed. A finish raised during StartCreate itself would still see null.
            timeline = StartCreate(identifier, parameters, () => onTimelineFinished(timeline.Value));
            return timeline;
        }

        public ITimelineContainer CreateContainer()
        {
            return new TimelineContainer(this);
        }

        private GameObject CreateTimelineObject(string identifier)
        {
            var timelinePrefab = UnityResources.Instance.Load<GameObject>(identifier);
            if (timelinePrefab == null)
            {
                Logger.Error("Couldn't load timeline object {0}", identifier);
                return null;
            }

            var go = Object.Instantiate(timelinePrefab);
            // Instances are grouped under one scene object named _Timelines, which is created on
            // first use when Find returns nothing.
            var timelines = GameObject.Find("_Timelines") ?? new GameObject("_Timelines");
            go.transform.parent = timelines.transform;
            return go;
        }

        /// <summary>
        /// Calls are compiled out unless VERBOSE is defined.
        /// </summary>
        [System.Diagnostics.Conditional("VERBOSE")]
        void LogWarning(string message)
        {
            Debug.LogWarning(string.Format("TimelineFactory.cs:{0}", message));
        }

        public void Destroy(ITimeline timeline)
        {
            // Only Timeline instances are accepted, and any other ITimeline fails this cast.
            var unityObject = ((Timeline) timeline).gameObject;
            // Any stops at the first pool whose Free returns true, so at most one pool takes the
            // timeline. If no pool takes it, the object is destroyed.
            var anyTimelineFree = mTimeLinePools.Values.Any(pool => pool.Free(timeline));
            if (!anyTimelineFree) Object.Destroy(unityObject);
        }
    }
}
