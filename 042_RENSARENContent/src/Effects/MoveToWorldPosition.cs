/*
 * Moves the source entity from its current position to the target world position over a set time,
 * shaped by BlendCurve, and reports the effect finished when it arrives.
 */
using Dalvevio.Unity.Timelines.Interfaces;
using RENSAREN.UnityCommons.Effects;
using RENSAREN.UnityCommons.Interfaces.Visualization;
using UnityEngine;

namespace RENSAREN.Content.Effects
{
    // Will move the source to the target
    public class MoveToWorldPosition : MonoBehaviour, IVisualEffect
    {
        public float Duration = 1.0f;
        public bool DurationPerMeter;
        public AnimationCurve BlendCurve;

        private Vector3 mFromWorldPosition;
        private Vector3 mToWorldPosition;
        private Transform mMovingObject;

        private bool mIsStarted = false;
        private float mTimeAccum = 0.0f;
        private float mDuration;

        private ITimeline mOwningTimeline;

        public void Execute(ITimeline owningTimeline, object programmingEnvironment)
        {
            mOwningTimeline = owningTimeline;

            VisualActivityParameters entity = EffectHelper.ToParameters(programmingEnvironment);
            mMovingObject = entity.Source.GameObject.transform;
            mFromWorldPosition = mMovingObject.position;
            mToWorldPosition = entity.TargetWorldPosition.ToVector3();

            // The effective duration is derived from Duration on each Execute.
            mDuration = Duration;
            // With DurationPerMeter, Duration is a time per unit of distance: a Duration of 0.5
            // over 4 units gives 2 seconds.
            if (DurationPerMeter)
                mDuration *= Vector3.Distance(mFromWorldPosition, mToWorldPosition);

            mTimeAccum = 0.0f;
            this.enabled = true;
            mIsStarted = true;
        }

		private void Update()
		{
		    if (!mIsStarted)
				return;

			mTimeAccum += Time.deltaTime;

			// pct runs from 0 to 1 over mDuration and is clamped, so the curve is never sampled
			// past its end.
			float pct = Mathf.Clamp(mTimeAccum / mDuration, 0.0f, 1.0f);

			mMovingObject.position = Vector3.Lerp(mFromWorldPosition, mToWorldPosition, BlendCurve.Evaluate(pct));

			// Arrival is tested on position, not on time, so the curve must end near 1 for the
			// object to come within 0.05 units and finish.
			if (Vector3.Distance(mMovingObject.position, mToWorldPosition) <= 0.05f) // Floaty inaccuracy
				FinishEffect();
		}

		private void FinishEffect()
		{
			// The object snaps to the exact target, which removes the remaining gap of up to 0.05
			// units.
			mMovingObject.position = mToWorldPosition;
			mOwningTimeline.EffectFinished(this);
			// Update stops until the component is enabled again by Execute.
			this.enabled = false;
		}

        public void ResetAndDeactivate()
        {
            
        }
    }
}
