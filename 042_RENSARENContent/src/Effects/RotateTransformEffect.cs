/*
 * Rotates a Transform over Duration seconds by a curve-shaped amount. At the end it can restore
 * the starting rotation, and it always reports to the timeline.
 */
using Dalvevio.Unity.Timelines.Interfaces;
using UnityEngine;

namespace RENSAREN.Content.Effects
{
    public class RotateTransformEffect : BaseEffect
    {
        public Transform Transform;
        public float Duration;
        public Vector3 Angles;
        public AnimationCurve BlendCurve;
        public bool ResetOnFinish = true;

        private Vector3 mStartRotation;
        private float mTimeAccum;

        protected override void EffectExecute()
        {
            if (Transform == null)
            {
                Debug.LogError("Transform of RotateTransformEffect is not set.");
                // With no Transform set, the effect finishes and reports at once.
                DeactivateMe();
            }
            else
            {
                mStartRotation = Transform.eulerAngles;
                mTimeAccum = 0;
            }
        }

        void Update()
        {
            if (!bActive || Transform == null)
                return;

            mTimeAccum += Time.deltaTime;
            // Each frame adds a rotation step; the curve is sampled at elapsed time and the
            // step is scaled by the frame's share of Duration.
            Transform.Rotate(Angles*BlendCurve.Evaluate(mTimeAccum/Duration)*(Time.deltaTime/Duration));
            // With a curve that stays at 1, the steps add up to Angles. For example, Angles
            // (0,90,0) and Duration 2 give 0.9 degrees per 0.02 s frame, 90 in total; the last
            // frame may overshoot slightly.
            if (mTimeAccum >= Duration)
                DeactivateMe();
        }

        private void DeactivateMe()
        {
            bActive = false;
            if (ResetOnFinish && Transform != null)
                Transform.eulerAngles = mStartRotation;
            OwningTimeline.EffectFinished(this);
        }
    }
}
