/*
 * Plays a named clip on the first Animation component whose object is named TargetName. It then
 * finishes at once, or, with WaitUntilAnimationIsFinished, waits for the clip's length in Update.
 * A missing target name, component or clip name logs a warning and finishes immediately.
 */
using System.Linq;
using RENSAREN.Core.Compatibility.Logging;
using UnityEngine;
using Logger = RENSAREN.Core.Compatibility.Logging.Logger;

namespace RENSAREN.UnityCommons.Effects {
	public class PlayAnimationClipEffect : AVisualEffect {
		public string                TargetName;
		public string                ClipName;
		public bool                  WaitUntilAnimationIsFinished;

		private UnityEngine.Animation mAnimationTarget;
		private bool       mStarted;
		private float      mDuration;
		private float      mT;


		protected override void Execute() {
			mT = 0f;
			mStarted = false;
			bool started = false;

			if (!string.IsNullOrEmpty(TargetName)) {
				// FindObjectsOfTypeAll also returns inactive objects, so a disabled target can
				// still be found.
				mAnimationTarget = Resources.FindObjectsOfTypeAll<UnityEngine.Animation>().FirstOrDefault(a => a.name == TargetName);

				if (mAnimationTarget != null) {
					if (!string.IsNullOrEmpty(ClipName)) {
						mAnimationTarget.Play(ClipName);
						// The duration comes from the animation state of ClipName.
						AnimationState clipState = mAnimationTarget[ClipName];
						// A missing clip state gives 0, so Update finishes on its first frame.
						mDuration = clipState != null ? clipState.length : 0f;
						started = true;
					} else {
						Logger.Default.Warning($"{nameof(PlayAnimationClipEffect)}, {nameof(Execute)}: {ClipName} is null or empty!");
					}
				} else {
					Logger.Default.Warning($"{nameof(PlayAnimationClipEffect)}, {nameof(Execute)}: No {nameof(Animation)} component found for {TargetName}!");
				}
			} else {
				Logger.Default.Warning($"{nameof(PlayAnimationClipEffect)}, {nameof(Execute)}: {TargetName} is null or empty!");
			}

			if (!WaitUntilAnimationIsFinished || !started) {
				FinishEffect();
			} else {
				mStarted = true;
			}
		}


		private void Update() {
			if (!mStarted) {
				return;
			}

			mT += Time.deltaTime;

			if (mT >= mDuration) {
				mStarted = false;
				FinishEffect();
			}
		}
	}
}
