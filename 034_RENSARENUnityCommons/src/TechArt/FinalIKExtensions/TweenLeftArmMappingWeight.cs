/*
 * Tweens the left arm mapping weight of the first FullBodyBipedIK under this object, inactive ones
 * included, and then removes itself. Initialize starts or retargets the tween, and Update advances
 * it by elapsed time over the duration.
 */
using JetBrains.Annotations;
using RootMotion.FinalIK;
using UnityEngine;

namespace RENSAREN.UnityCommons.TechArt.FinalIKExtensions
{
    public class TweenLeftArmMappingWeight : MonoBehaviour
    {
        private bool mStarted;
        private FullBodyBipedIK mFbbIK;
        private float mStartValue;
        private float mTargetValue;
        private float mDuration;
        private float mT;

        [UsedImplicitly]
        public void Initialize(float targetValue, float duration = 0.1f)
        {
            // While a tween runs, targets within 0.01 of its target are ignored, so repeating a
            // call does not restart the tween.
            if (mStarted && Mathf.Abs(targetValue - mTargetValue) <= .01f)
            {
                return;
            }

            mFbbIK = gameObject.GetComponentInChildren<FullBodyBipedIK>(true);

            if (mFbbIK == null)
            {
                Debug.LogError($"{nameof(TweenLeftArmMappingWeight)}.{nameof(Initialize)}: Could not find {nameof(FullBodyBipedIK)} on {gameObject}", gameObject);
                Finish();
                return;
            }

            // The tween always starts from 1 minus the target, not from the current weight: target
            // 1 runs 0 to 1, and target 0.3 runs 0.7 to 0.3.
            mStartValue = 1f - targetValue; // important to use the opposite value
            mTargetValue = targetValue;
            mDuration = duration;
            mT = 0f;
            mStarted = true;
        }

        private void Finish()
        {
            mStarted = false;
            Destroy(this);
        }

        private void Update()
        {
            if (!mStarted)
            {
                return;
            }

            // With the default 0.1 s at 60 fps, each frame adds about 0.17, so the tween lasts
            // about six frames; a zero duration gives infinity, and Lerp clamps straight to the
            // target.
            mT += Time.deltaTime / mDuration;

            mFbbIK.solver.leftArmMapping.weight = Mathf.Lerp(mStartValue, mTargetValue, mT);

            if (mT >= 1)
            {
                Finish();
            }
        }
    }
}
