/*
 * Animates an Image's fillAmount between integer values measured against a maximum, playing queued
 * steps one after another. Initialize queues a step and sets the bar and maximum that all queued
 * steps share. Execute starts playback. Update eases the front step along an ease-in-out curve
 * each frame. When a step ends, Finish removes it and either restarts the timer for the next step
 * or stops.
 */
using System.Collections.Generic;
using RENSAREN.Core.Compatibility.Coverage;
using UnityEngine;
using UnityEngine.UI;
using Image = UnityEngine.UI.Image;

namespace Dalvevio.Unity.UnityUI
{
    [IgnoreForCoverage]
    public class BarUpdateTween : MonoBehaviour
    {
        /// <summary>
        /// One queued step, given as integer values that are divided by the shared maximum to get a
        /// fill.
        /// </summary>
        private struct BarUpdateState
        {
            public int FromValue { get; set; }
            public int ToValue { get; set; }
            public float Duration { get; set; }
        }

        private int mMaxValue = 12;
        private AnimationCurve mTweenCurve = AnimationCurve.EaseInOut(0, 0, 1, 1);
        private Image mBar;
        private bool mStarted;
        private float mT;

        private readonly Queue<BarUpdateState> mBarUpdateQueue = new Queue<BarUpdateState>();

        public void Initialize(Image bar, int toValue, int maxValue, float duration = 1f, int fromValue = int.MinValue)
        {
            mBar = bar;

            // int.MinValue means no start value was given, so the start is read from the current
            // fill: maxValue 12 with fillAmount 0.5 gives 6. The fill is read when Initialize is
            // called, not when the step begins.
            var fromValueInt = fromValue != int.MinValue ? fromValue : Mathf.RoundToInt(maxValue * bar.fillAmount);

            mMaxValue = maxValue;
            
            mBarUpdateQueue.Enqueue(new BarUpdateState
            {
                Duration = duration,
                FromValue = fromValueInt,
                ToValue = toValue
            });
        }

        public void Execute()
        {
            if (mStarted)
            {
                return;
            }

            mT = 0;
            mStarted = true;
        }

        void Update()
        {
            if (!mStarted)
            {
                return;
            }

            // Peek throws on an empty queue, so Execute must follow at least one Initialize.
            var state = mBarUpdateQueue.Peek();
            mT += Time.deltaTime;
            var interpolant = mTweenCurve.Evaluate(Mathf.Clamp01(mT / state.Duration));

            var interpolatedValue = Mathf.Lerp(state.FromValue, state.ToValue, interpolant);

            mBar.fillAmount = interpolatedValue / mMaxValue;

            if (mT >= state.Duration)
            {
                // Snaps to the exact target after the last eased frame. The float cast keeps the
                // division from being integer division, so 3 of 12 gives 0.25.
                mBar.fillAmount = (float)state.ToValue / mMaxValue;
                Finish();
            }
        }

        private void Finish()
        {
            mBarUpdateQueue.Dequeue();

            // A queued step starts on the next frame with the timer reset, so a chain plays
            // without another Execute.
            if (mBarUpdateQueue.Count > 0)
            {
                mT = 0;
            }
            else
            {
                mStarted = false;
            }
        }
    }
}
