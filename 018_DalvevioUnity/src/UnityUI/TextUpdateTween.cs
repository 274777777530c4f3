/*
 * Counts a text label from one integer to another, shown as value/max over a duration, then
 * removes itself. Initialize records the label and the range, Execute starts the timer, Update
 * eases and rounds the value each frame, and Finish destroys this component.
 */
using Dalvevio.Unity.ThirdPartyIntegration;
using RENSAREN.Core.Compatibility.Coverage;
using UnityEngine;

namespace Dalvevio.Unity.UnityUI
{
    [IgnoreForCoverage]
    public class TextUpdateTween : MonoBehaviour
    {
        private AnimationCurve mTweenCurve = AnimationCurve.EaseInOut(0, 0, 1, 1);
        private float mDuration = 1;
        private int mFromValue = 10;
        private int mMaxValue = 12;
        private int mToValue = 3;
        private bool mStarted = false;
        private float mT = 0f;

        private ITextMeshProUGUIAccess mTextMeshPro;
        
        public void Initialize(ITextMeshProUGUIAccess textMeshPro, int toValue, int maxValue, float duration = 1f, string[] textSeparator = null, int fromValue = int.MinValue)
        {
            mTextMeshPro = textMeshPro;

            // int.MinValue marks a missing start value, so any other value is used directly.
            if (fromValue > int.MinValue)
            {
                mFromValue = fromValue;
            }
            else if (textSeparator == null)
            {
                // Without separators the whole text must be an integer, or int.Parse throws.
                mFromValue = int.Parse(mTextMeshPro.Text);
            }
            else
            {
                // With separators the first non-empty part is the start: 7/12 split on / gives 7.
                var fromValueString = mTextMeshPro.Text.Split(textSeparator, System.StringSplitOptions.RemoveEmptyEntries);
                mFromValue = int.Parse(fromValueString[0]);
            }
            
            mToValue = toValue;
            mMaxValue = maxValue;
            mDuration = duration;
        }

        public void Execute()
        {
            // There is no running guard, so calling Execute again restarts from the start value.
            mT = 0f;
            mStarted = true;
        }

        void Update()
        {
            if (!mStarted)
            {
                return;
            }

            mT += Time.deltaTime;
            var interpolant = mTweenCurve.Evaluate(Mathf.Clamp01(mT / mDuration));
            
            var interpolatedValue = Mathf.Lerp(mFromValue, mToValue, interpolant);

            // Halfway through, with 10 to 3, the ease-in-out gives 0.5 and Lerp gives 6.5.
            // RoundToInt sends .5 to the even number, so the label reads 6/12.
            mTextMeshPro.Text = $"{Mathf.RoundToInt(interpolatedValue)}/{mMaxValue}";

            if (mT >= mDuration)
            {
                Finish();
            }
        }

        private void Finish()
        {
            // Removes only this component. The label keeps its final text of the target value over
            // the maximum.
            Destroy(this);
        }
    }
}
