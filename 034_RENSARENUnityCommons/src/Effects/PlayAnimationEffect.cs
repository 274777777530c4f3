// ReSharper disable InconsistentNaming

using UnityEngine;

namespace RENSAREN.UnityCommons.Effects {
	public class PlayAnimationEffect : AVisualEffect {
		public AnimationClip AnimationClip;
		private UnityEngine.Animation mAnimation;
		private bool mStarted;
		private float mTimeAccum;
		public GameObject Target;

		/// <summary>
		/// Plays AnimationClip on Target's legacy Animation component and uses the clip length as
		/// the run time. If either one is missing, nothing plays and mDuration keeps its earlier
		/// value, zero at first, so the next Update finishes the effect.
		/// </summary>
		protected override void Execute() {
			if (Target != null) {
				mAnimation = Target.GetComponent<UnityEngine.Animation>();
			}
			if (AnimationClip != null && mAnimation != null) {
				mAnimation.clip = AnimationClip;
			}
			if (mAnimation != null && AnimationClip != null) {
				mAnimation.Play();
				mDuration = mAnimation.clip.length;
			}
			mStarted = true;
		}

		private float mDuration;

		private void Update() {
			if (!mStarted)
				return;

			mTimeAccum += Time.deltaTime;
			if (mTimeAccum >= mDuration) {
				FinishEffect();
			}
		}

		/// <summary>
		/// Clears the accumulated time and the clip and drops the component reference, so a later
		/// Execute fetches the component again and starts from zero.
		/// </summary>
		public override void FinishEffect() {
			base.FinishEffect();
			mTimeAccum = 0.0f;
			mStarted = false;
			if (mAnimation != null)
				mAnimation.clip = null;
			mAnimation = null;
		}
	}
}
