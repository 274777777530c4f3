/*
 * Drives Time.timeScale along an animation curve, from the moment Execute runs until the curve's
 * last key time.
 */
using UnityEngine;

namespace RENSAREN.UnityCommons.Effects.Timelines
{
    public class TimeManipulationEffect : AVisualEffect
    {
        public AnimationCurve TimeManipulationcurCurve;
        
        private float mDuration;
        private bool mStarted;
        private float mStartTime;

        protected override void Execute()
        {
            mDuration = TimeManipulationcurCurve.keys[TimeManipulationcurCurve.keys.Length - 1].time;
            mStartTime = Time.realtimeSinceStartup;
            mStarted = true;
        }

        private void Update()
        {
            if (!mStarted)
            {
                return;
            }

            // Real time since startup is used because, unlike scaled time, it is not affected by
            // the timeScale being changed here.
            var delta = Time.realtimeSinceStartup - mStartTime;
            Time.timeScale = TimeManipulationcurCurve.Evaluate(delta);
            // The frame that reaches the last key still sets timeScale from the curve, and that
            // value stays in effect after finishing.
            if (delta >= mDuration)
            {
                FinishEffect();
            }
        }

        public override void FinishEffect()
        {
            base.FinishEffect();
            mStarted = false;
            mStartTime = 0f;
            mDuration = 0f;
        }
    }
}
