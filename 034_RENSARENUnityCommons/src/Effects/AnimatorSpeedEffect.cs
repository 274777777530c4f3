/*
 * Drives the target's animator speed from a curve over a fixed Duration. Execute records the start
 * time and the animator controller, and Update samples the curve each frame and passes the value
 * on. The effect reports itself finished once the duration has elapsed.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using RENSAREN.UnityCommons.Animation;
using UnityEngine;

namespace RENSAREN.UnityCommons.Effects {
	[UsedImplicitly]
	internal class AnimatorSpeedEffect : AVisualEffect {
		[UsedImplicitly]
		public AnimationCurve AnimatorSpeedCurve = new AnimationCurve();

		[UsedImplicitly]
		public float Duration;
		private bool mStarted;
		private float mTimer;
		[UsedImplicitly]
		public bool ResetOnDeactivate;
		private ICharacterAnimatorController mUnityCharacterController;

		protected override void Execute() {
			mStarted = true;
			mTimer = Time.time;
			mUnityCharacterController = TargetObjectController.AnimatorController;
		}

		[UsedImplicitly]
		private void Update() {
			if (!mStarted || mUnityCharacterController == null) {
				return;
			}

			// This is normalized progress: with Duration 2 and 1 s elapsed, currentT is 0.5 and
			// the curve is sampled at its midpoint.
			var currentT = (Time.time - mTimer) / Duration;
			var finished = currentT >= 1.0f;
			if (finished) {
				mStarted = false;
				OwningTimeline.EffectFinished(this);
				return;
			}
			var speed = AnimatorSpeedCurve.Evaluate(currentT);
			mUnityCharacterController.SetSpeed(speed);
		}

		public override void ResetAndDeactivate() {
			// Speed returns to 1 only when ResetOnDeactivate is set; otherwise the last sampled
			// speed remains.
			if (ResetOnDeactivate && mUnityCharacterController != null) {
				mUnityCharacterController.SetSpeed(1f);
			}
		}
	}
}
