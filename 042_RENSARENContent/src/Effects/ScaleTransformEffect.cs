/*
 * Blends a Transform's local scale from its start value toward EndScale over Duration, using
 * BlendCurve's value as the lerp factor. It then puts the start scale back and reports to the
 * timeline.
 */
using Dalvevio.Unity.Timelines.Interfaces;
using UnityEngine;

namespace RENSAREN.Content.Effects
{
    public class ScaleTransformEffect : BaseEffect
    {
        public Transform ScaleTransform;
        public float Duration;
        public Vector3 EndScale;
        public AnimationCurve BlendCurve;

        private Vector3 StartScale;
        private float mTimeAccum;
        private bool mIsDebug;

        protected override void EffectExecute()
        {
            if (ScaleTransform == null)
            {
                DeactivateMe();
                return;
            }
            StartScale = ScaleTransform.localScale;
            mTimeAccum = 0;
        }

        void Update()
        {
            if (!bActive || ScaleTransform == null)
                return;

            mTimeAccum += Time.deltaTime;

            // A curve value of 0 gives the start scale and 1 gives EndScale. Vector3.Lerp clamps
            // values outside 0 to 1.
            ScaleTransform.localScale = Vector3.Lerp(StartScale, EndScale,BlendCurve.Evaluate(mTimeAccum/Duration));

            if (mTimeAccum >= Duration)
                DeactivateMe();
        }

        private void DeactivateMe()
        {
            bActive = false;
            if (ScaleTransform != null)
                ScaleTransform.localScale = StartScale;
            // When mIsDebug is set, the timeline is not told.
            if (mIsDebug)
                return;
            OwningTimeline.EffectFinished(this);
        }
    }
}
