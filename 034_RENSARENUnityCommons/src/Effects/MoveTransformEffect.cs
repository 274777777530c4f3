/*
 * Moves Target from its local position to that position plus Offset. Each frame's weight is
 * MoveCurve sampled at elapsed seconds, and the move ends at the curve's last key.
 */
using UnityEngine;

namespace RENSAREN.UnityCommons.Effects {
	public class MoveTransformEffect : AVisualEffect {
		public Transform      Target;
		public Vector3        Offset;
		public AnimationCurve MoveCurve;

		private bool    mStarted;
		private float   mT;
		private Vector3 mStartPosition;
		private Vector3 mEndPosition;
		private float   mDuration;


		[ContextMenu(nameof(Execute))]
		protected override void Execute() {
			mT = 0f;
			mStartPosition = Target.localPosition;
			mEndPosition = mStartPosition + Offset;
			// Reads the last key, so MoveCurve needs at least one key.
			mDuration = MoveCurve.keys[MoveCurve.length - 1].time;
			mStarted = true;
		}


		private void Update() {
			if (mStarted == false) {
				return;
			}

			mT += Time.deltaTime;
			// Vector3.Lerp clamps the curve value to 0..1.
			float value = MoveCurve.Evaluate(mT);

			Target.localPosition = Vector3.Lerp(mStartPosition, mEndPosition, value);

			if (mT >= mDuration) {
				Finish();
			}
		}


		private void Finish() {
			Target.localPosition = mEndPosition;
			mStarted = false;
			FinishEffect();
		}
	}
}
