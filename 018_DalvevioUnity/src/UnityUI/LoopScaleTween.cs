/*
 * Scales the object uniformly back and forth between FromValue and ToValue. Execute starts a leg,
 * Update eases the scale along the curve, and Finish at once starts the reverse leg. There is no
 * iteration count, so once started the loop runs while the component is enabled.
 */
using RENSAREN.Core.Compatibility.Coverage;
using UnityEngine;

namespace Dalvevio.Unity.UnityUI
{
    [IgnoreForCoverage]
    public class LoopScaleTween : MonoBehaviour
    {
        private struct RuntimeScale
        {
            public float From { get; set; }
            public float To { get; set; }
        }

        public float Duration = 0;
        public float FromValue = 0f;
        public float ToValue = 0;

        private AnimationCurve mTweenCurve = AnimationCurve.EaseInOut(0, 0, 1, 1);
        private bool mRunning = false;
        private float mT = 0f;

        private RuntimeScale mRuntimeScale;

        /// <summary>
        /// Enabling does not start the loop; only Execute does.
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

            var value = Mathf.Lerp(mRuntimeScale.From, mRuntimeScale.To, interpolant);

            // All three axes get the same value, which replaces any non-uniform scale set in the
            // editor.
            var scale = gameObject.transform.localScale;
            scale.x = value;
            scale.y = value;
            scale.z = value;

            gameObject.transform.localScale = scale;

            if (mT >= Duration)
            {
                Finish();
            }
        }

        private void Finish()
        {
            mT = 0;
            mRunning = false;
            // Run sets mRunning back to true, so the loop continues and later Execute calls return
            // at once.
            Run(mRuntimeScale.To, mRuntimeScale.From);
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
            mRuntimeScale.From = from;
            mRuntimeScale.To = to;
            mT = 0;
            mRunning = true;
        }
    }
}
