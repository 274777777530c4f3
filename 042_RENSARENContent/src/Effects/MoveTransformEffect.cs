/*
 * Moves a chosen transform (the source, the main target or a custom one) from PointOfOrigin's
 * position to Destination's position at MovementSpeed, with BlendCurve shaping the progress.
 * Execute captures both positions and the duration once. Update then advances a normalized 0..1
 * accumulator each frame. The component disables itself after reporting completion, so Update only
 * runs between Execute and finish.
 */
using Dalvevio.Unity.Timelines.Interfaces;
using RENSAREN.Core.Compability.Logging;
using RENSAREN.UnityCommons.Effects;
using UnityEngine;

namespace RENSAREN.Content.Effects
{
    public class MoveTransformEffect : MonoBehaviour, IVisualEffect
    {
        public enum TargetTransform
        {
            Source,
            Target,
            Custom
        }

        public TargetTransform TargetedTransform;
        public Transform CustomTransform;
        public Transform PointOfOrigin;
        public Transform Destination;
        public float MovementSpeed;
        public AnimationCurve BlendCurve;

        private Transform mTargetObject;
        private Vector3 mStartPosition;
        private Vector3 mEndPosition;
        private float mDistance;
        private float mDuration;
        private float mTimeAccum;
        private ITimeline mOwningTimeline;
        private bool mIsStarted;

        public void Execute(ITimeline owningTimeline, object programmingEnvironment)
        {
            mOwningTimeline = owningTimeline;
            enabled = true;

            var environment = programmingEnvironment.ToParameters();

            switch (TargetedTransform)
            {
                case TargetTransform.Source:
                    mTargetObject = environment.Source.GameObject.transform;
                    break;
                case TargetTransform.Target:
                    mTargetObject = environment.MainTarget.GameObject.transform;
                    break;
                case TargetTransform.Custom:
                    if (CustomTransform == null)
                    {
                        Logger.Warning("CustomTransform is selected but no custom transform is set for {0}", name);
                        FinishEffect();
                    }
                    mTargetObject = CustomTransform;
                    break;
            }

            mStartPosition = PointOfOrigin.position;
            mEndPosition = Destination.position;
            mDistance = Vector3.Distance(mEndPosition, mStartPosition);
            // Duration in seconds comes from the straight-line distance: 10 units at speed 5 gives
            // 2 seconds. If the points coincide, the duration is 0 and the first Update finishes
            // the effect.
            mDuration = mDistance / MovementSpeed;

            mTimeAccum = 0f;
            mIsStarted = true;
        }

        private void Update()
        {
            if (!mIsStarted) return;

            mTimeAccum += Time.deltaTime / mDuration;

            // The curve value, not the raw progress, feeds the Lerp, so the curve sets the easing;
            // Lerp clamps that value to 0..1.
            mTargetObject.transform.position = Vector3.Lerp(mStartPosition, mEndPosition, BlendCurve.Evaluate(mTimeAccum));

            if (mTimeAccum >= 1f) FinishEffect();
        }
        
        /// <summary>
        /// Execute sets enabled back to true, so disabling here is what stops Update between runs.
        /// </summary>
        private void FinishEffect()
        {
            mOwningTimeline.EffectFinished(this);
            enabled = false;
        }

        public void ResetAndDeactivate()
        {
            
        }
    }
}
