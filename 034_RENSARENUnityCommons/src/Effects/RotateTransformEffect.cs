/*
 * Rotates a Transform's local Euler angles from their starting value by Offset, following
 * RotationCurve up to the time of its last key. At the end it snaps to the end angles and
 * finishes.
 */
using UnityEngine;

namespace RENSAREN.UnityCommons.Effects {
	public class RotateTransformEffect : AVisualEffect {
		public Transform Target;
		public Vector3 Offset;
		public AnimationCurve RotationCurve;
		private bool mStarted;
		private float mT;
		private Vector3 mStartRotation;
		private Vector3 mEndRotation;

		private float mDuration;

		[ContextMenu("Execute")]
		protected override void Execute() {
			// An empty curve makes lastIndex -1, and the keys lookup then throws.
			var lastIndex = RotationCurve.length - 1;

			mT = 0f;
			mStartRotation = Target.localEulerAngles;
			mEndRotation = mStartRotation + Offset;
			mDuration = RotationCurve.keys[lastIndex].time;
			mStarted = true;
		}

		private void Update() {
			if (!mStarted) return;

			mT += Time.deltaTime;
			var t = RotationCurve.Evaluate(mT);
			// Curve values scale the offset: with Offset (0,90,0), a value of 0.5 adds 45 degrees.
			Target.localEulerAngles = Vector3.Lerp(mStartRotation, mEndRotation, t);
			if (mT >= mDuration) {
				Finish();
			}
		}

		private void Finish() {
			Target.localEulerAngles = mEndRotation;
			mStarted = false;
			FinishEffect();
		}
	}
}
