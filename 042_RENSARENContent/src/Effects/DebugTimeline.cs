/*
 * Editor-only logger that drains the sibling Timeline's debug event queue to the console every
 * frame, and again on disable and destroy. In a player build, Awake destroys the component, so
 * nothing is logged.
 */
using Dalvevio.Unity.Timelines;
using UnityEngine;

namespace RENSAREN.Content.Effects
{
    public class DebugTimeline : MonoBehaviour
    {
        private Timeline mTimeline;

        private void Awake()
        {
            if (Application.isEditor)
            {
                mTimeline = GetComponent<Timeline>();
            }
            else
            {
                Destroy(this);
            }
        }

        private void Update()
        {
            LogAllEvents();
        }

		[ContextMenu("LogAllEvents")]
        private void LogAllEvents()
        {
            // Loops until the count reaches zero, relying on Get to remove each event it returns.
            if (mTimeline == null) return;
            while (mTimeline.DebugEvents.EventCount > 0) Debug.Log(mTimeline.DebugEvents.Get());
        }

        private void OnDestroy()
        {
            LogAllEvents();
        }
        
        private void OnDisable()
        {
            LogAllEvents();
        }
    }
}
