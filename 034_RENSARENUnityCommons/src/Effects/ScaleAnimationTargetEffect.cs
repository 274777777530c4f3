/*
 * Scales the target's transform by ScaleAnimationCurve over AnimationDuration, starting from its
 * scale at Execute. The component is enabled so that Update runs, and it is disabled again on
 * finish.
 */
using UnityEngine;

namespace RENSAREN.UnityCommons.Effects {
	public class ScaleAnimationTargetEffect : AVisualEffect {
		public float AnimationDuration;
		private Vector3 mOriginalScale;
		private float mTimer;
		private Transform mTransform;
		public AnimationCurve ScaleAnimationCurve;

		protected override void Execute() {
			if (TargetObjectController == null) {
				FinishEffect();
				return;
			}
			mTimer = Time.time;
			mTransform = TargetObjectController.GameObject.transform;
			mOriginalScale = mTransform.localScale;
			enabled = true;
		}

		private void Update() {
			// With AnimationDuration 0.5 and 0.25 s elapsed, time is 0.5; clamping makes the last
			// frame use the curve's value at 1.
			var time = (Time.time - mTimer) / AnimationDuration;
			mTransform.localScale = mOriginalScale*ScaleAnimationCurve.Evaluate(Mathf.Clamp01(time));
			if (Mathf.Clamp01(time) >= 1.0f) {
				FinishEffect();
			}
		}

		public override void FinishEffect() {
			OwningTimeline.EffectFinished(this);
			enabled = false;
		}
	}
}
