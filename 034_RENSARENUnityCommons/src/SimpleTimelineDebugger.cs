/*
 * Empties the debug event queue of a Timeline on the same GameObject and logs each event prefixed
 * with the timeline's name. The queue is emptied every frame and once more on disable and destroy,
 * so events queued after the last Update are still logged.
 */
namespace RENSAREN.UnityCommons
{
    using Dalvevio.Unity.Timelines;
    using global::RENSAREN.Core.Compatibility.Coverage;
    using UnityEngine;

    [IgnoreForCoverage]
    public class SimpleTimelineDebugger : MonoBehaviour
    {
        private Timeline mTimeline;

        private void OnEnable()
        {
            // Looked up again on each enable; when there is none, a warning is logged and
            // LogEvents then does nothing.
            mTimeline = GetComponent<Timeline>();
            if (mTimeline == null)
            {
                Debug.LogWarning(
                    string.Format("There is no Timeline to debug on '{0}'", gameObject.name),
                    this);
                return;
            }
        }

        private void Update()
        {
            LogEvents();
        }

        private void LogEvents()
        {
            if (mTimeline == null)
            {
                return;
            }
            // Loops until the queue is empty, so events never pile up from one frame to the next.
            while (mTimeline.DebugEvents.EventCount > 0)
            {
                var nextEvent = mTimeline.DebugEvents.Get();
                Debug.Log(string.Format("{0} | {1}", mTimeline.name, nextEvent), this);
            }
        }

        private void OnDestroy()
        {
            LogEvents();
        }

        private void OnDisable()
        {
            LogEvents();
        }
    }
}
