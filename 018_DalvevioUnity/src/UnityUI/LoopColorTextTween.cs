/*
 * Ping-pongs a text's color between FromValue and ToValue through the text access interface.
 * Enabling starts the first leg. Update eases the color each frame. Finish reverses the leg until
 * the iteration count is reached, with two legs per iteration and -1 meaning endless.
 */
using Dalvevio.Unity.ThirdPartyIntegration;
using RENSAREN.Core.Compatibility.Coverage;
using UnityEngine;

namespace Dalvevio.Unity.UnityUI
{
    [IgnoreForCoverage]
    public class LoopColorTextTween : MonoBehaviour
    {
        private struct RuntimeColor
        {
            public Color From { get; set; }
            public Color To { get; set; }
        }

        public float Duration = 0;
        public Color FromValue;
        public Color ToValue;
        public int Iterations = 0;

        private AnimationCurve mTweenCurve = AnimationCurve.EaseInOut(0, 0, 1, 1);
        private bool mRunning = false;
        private float mT = 0f;
        private int mFinishedRuns = 0;

        private RuntimeColor mRuntimeColor;

        private ITextMeshProUGUIAccess mText;
        private ITextMeshProUGUIAccess Text
        {
            get
            {
                // Caches the first component found that implements the interface.
                return mText != null ? mText : (mText = GetComponent<ITextMeshProUGUIAccess>());
            }

            set
            {
                mText = value;
            }
        }

        void OnEnable()
        {
            // Enabling restarts from FromValue without resetting mT or the run count, so a tween
            // disabled partway through resumes at its old time.
            mRunning = true;
            mRuntimeColor.From = FromValue;
            mRuntimeColor.To = ToValue;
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

            var interpolatedColor = Color.Lerp(mRuntimeColor.From, mRuntimeColor.To, interpolant);
            // Built from RGB only, so alpha is always 1 whatever alpha the two colors have.
            Text.Color = new Color(interpolatedColor.r, interpolatedColor.g, interpolatedColor.b);

            // With Duration 0 or less, Finish is never reached and the tween runs until disabled.
            if (mT >= Duration && Duration > 0)
            {
                Finish();
            }
        }

        private void Finish()
        {
            mT = 0;
            mRunning = false;
            ++mFinishedRuns;
            // Two legs make one iteration. With Iterations 1 the tween reverses once and stops on
            // FromValue.
            var finishedRuns = mFinishedRuns / 2;

            if (Iterations == -1 || finishedRuns < Iterations)
            {
                Run(mRuntimeColor.To, mRuntimeColor.From);
            }
        }

        public void Execute()
        {
            // OnEnable leaves the tween running, so Execute only takes effect once the iterations
            // have ended.
            if (mRunning)
            {
                return;
            }

            Run(FromValue, ToValue);
        }

        private void Run(Color from, Color to)
        {
            mRuntimeColor.From = from;
            mRuntimeColor.To = to;
            mT = 0;
            mRunning = true;
        }
    }
}
