using Dalvevio.Unity.Timelines.Interfaces;
using UnityEngine;

namespace RENSAREN.Content.Effects
{
    // Triggers an event `FrameOffset` frames from the time the effect
    // was received.  This means that when many events are put on the
    // same start frame, this event may trigger AFTER another event
    // even if it has a smaller `FrameOffset` value, because it may be
    // executed last.
    //
    // Will trigger the event every `FireOnEventCount`-th time the delay elapses.
    public class FramesDelayedEventTriggerEffect : MonoBehaviour, IVisualEffect
    {
        /// <summary>
        /// Frame offsets are converted at a fixed 30 frames per second, not at the actual frame
        /// rate.
        /// </summary>
        private const int FPS = 30;

        public string EventToTrigger;
        public int FrameOffset;
        public bool FireOnce;
        public int FireOnEventCount = 1;

        // Parameters set at Execute
        private float mTimeOffset = 0.0f;
        private ITimeline mOwningTimeline;
        private bool mPlaying = false;
        private int mEventFireCount = 0;

        private void Update()
        {
            if (mPlaying)
            {
                // The remaining delay counts down in real frame time, so the event fires on the
                // first frame after the delay runs out, not on an exact frame.
                mTimeOffset -= Time.deltaTime;
                if (mTimeOffset <= 0)
                {
                    // With FireOnEventCount = 3, the first two elapsed delays only stop playback,
                    // and the third fires the event.
                    if (++mEventFireCount >= FireOnEventCount)
                    {
                        FireEvent();
                    }
                    else
                    {
                        // A delay that does not reach the count stops playback without reporting
                        // the effect finished to the timeline.
                        ResetAndDeactivate();
                    }
                }
            }            
        }

        private void ResetTimeOffset()
        {
            // For example, FrameOffset = 15 gives 15 / 30 = 0.5 seconds.
            mTimeOffset = (float) FrameOffset / FPS;            
        }

        private void FireEvent()
        {
            // An empty EventToTrigger still finishes the effect, but no event is fired.
            if (EventToTrigger != "")
                mOwningTimeline.FireEvent(EventToTrigger);

            FinishEffect();
        }

        private void FinishEffect()
        {
            ResetAndDeactivate();
            mOwningTimeline.EffectFinished(this);
            // The count is reset after EffectFinished, so a count still above zero during that
            // call belongs to the finished run.
            mEventFireCount = 0;
            
            // Only allow active once
            if (FireOnce)
                this.enabled = false;
        }

        public void Execute(ITimeline owningTimeline, object programmingEnvironment)
        {
            mOwningTimeline = owningTimeline;
            ResetTimeOffset();
            mPlaying = true;
        }

        public void ResetAndDeactivate()
        {
            mPlaying = false;
        }
    }
}
