/*
 * Pulses an Image's alpha between FromValue and ToValue. Execute starts one leg. Update eases the
 * alpha each frame. Finish counts the leg and, while iterations remain, starts the reverse leg.
 * Two legs make one iteration, and Iterations -1 loops forever.
 */
using RENSAREN.Core.Compatibility.Coverage;
using UnityEngine;
using UnityEngine.UI;

namespace Dalvevio.Unity.UnityUI
{
    [IgnoreForCoverage]
    public class LoopBlinkTween : MonoBehaviour
    {
        private struct RuntimeAlpha
        {
            public float From { get; set; }
            public float To { get; set; }
        }

        public float Duration = 0;
        public float FromValue = 0f;
        public float ToValue = 0;
        public int Iterations = 0;

        private AnimationCurve mTweenCurve = AnimationCurve.EaseInOut(0, 0, 1, 1);
        private bool mRunning = false;
        private float mT = 0f;
        private int mFinishedRuns = 0;

        private RuntimeAlpha mRuntimeAlpha;

        private Image mImage;
        private Image Image
        {
            get
            {
                // Looks up the Image on first use and caches it.
                return mImage != null ? mImage : (mImage = GetComponent<Image>());
            }

            set
            {
                mImage = value;
            }
        }

        /// <summary>
        /// Enabling does not start the tween; only Execute does.
        /// </summary>
        void OnEnable()
        {
        }

        // Update is called once per frame
        void Update()
        {
            if (!mRunning)
            {
                return;
            }

            mT += Time.deltaTime;
            var interpolant = mTweenCurve.Evaluate(Mathf.Clamp01(mT / Duration));

            var value = Mathf.Lerp(mRuntimeAlpha.From, mRuntimeAlpha.To, interpolant);

            var color = Image.color;
            // Only alpha changes; the RGB channels keep the Image's current color.
            color.a = value;
            Image.color = color;

            if (mT >= Duration)
            {
                Finish();
            }
        }

        private void Finish()
        {
            mT = 0;
            mRunning = false;
            ++mFinishedRuns;
            // With Iterations 1, finishedRuns is 0 after leg 1, so the tween reverses. After leg 2
            // it is 1, so the tween stops at FromValue. With Iterations 0, a single leg plays. The
            // count is never reset, so a later Execute continues from it.
            var finishedRuns = mFinishedRuns / 2;

            if (Iterations == -1 || finishedRuns < Iterations)
            {
                Run(mRuntimeAlpha.To, mRuntimeAlpha.From);
            }
        }

        public void Execute()
        {
            if (mRunning)
            {
                return;
            }

            Run(FromValue, ToValue);
        }

        private void Run(float from, float to)
        {
            mRuntimeAlpha.From = from;
            mRuntimeAlpha.To = to;
            mT = 0;
            mRunning = true;
        }
    }
}
