/*
 * Waits until the time accumulated from Unity frame deltas reaches Duration, then fires the named
 * Event on the owning timeline and reports itself finished.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using RENSAREN.UnityCommons.TechArt;
using UnityEngine;

namespace RENSAREN.UnityCommons.Effects
{
    public class DelayedTimelineEvent : AVisualEffect
    {
        [UsedImplicitly, AnimationFrames(Name = "Offset (Frames)")] public float Duration;
        [UsedImplicitly] public string Event;

        private float mCurrentTime;
        private bool mStarted;

        protected override void Execute()
        {
            mCurrentTime = 0f;
            mStarted = true;
        }

        private void Update()
        {
            if(!mStarted)
                return;

            mCurrentTime += Time.deltaTime;

            // Example: Duration 0.5 with 0.2 s frames accumulates 0.2, 0.4 and 0.6, so Finish runs
            // on the third Update; a Duration of 0 or less finishes on the first.
            if(mCurrentTime < Duration)
                return;

            Finish();
        }

        private void Finish()
        {
            mStarted = false;
            // The event is fired before the effect reports completion.
            OwningTimeline.FireEvent(Event);
            OwningTimeline.EffectFinished(this);
        }
    }
}
