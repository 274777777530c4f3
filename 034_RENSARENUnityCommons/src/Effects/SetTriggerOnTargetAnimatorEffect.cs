/*
 * Finds an Animator by exact object name among all loaded Animators, inactive ones included, and
 * sets a named trigger on the first match. Missing names or no match only log a warning, and the
 * effect finishes in every case.
 */
using System.Linq;
using UnityEngine;

using Logger = RENSAREN.Core.Compatibility.Logging.Logger;

namespace RENSAREN.UnityCommons.Effects {
	public class SetTriggerOnTargetAnimatorEffect : AVisualEffect {
		public string TargetName;
		public string TriggerName;
		private Animator mAnimator;

		protected override void Execute() {
			if (!string.IsNullOrEmpty(TargetName)) {
				// The search runs again on every Execute, and the match found is kept in
				// mAnimator.
				mAnimator = Resources.FindObjectsOfTypeAll<Animator>().FirstOrDefault(a => a.name == TargetName);
				if (mAnimator != null) {
					if (!string.IsNullOrEmpty(TriggerName)) {
						mAnimator.SetTrigger(TriggerName);
					}
					else {
						Logger.Default.Warning($"{nameof(SetTriggerOnTargetAnimatorEffect)}, {nameof(Execute)}: {TriggerName} is null or empty!");
					}
				}
				else {
					Logger.Default.Warning($"{nameof(SetTriggerOnTargetAnimatorEffect)}, {nameof(Execute)}: No {nameof(Animator)} component found for {TargetName}!");
				}
			}
			else {
				Logger.Default.Warning($"{nameof(SetTriggerOnTargetAnimatorEffect)}, {nameof(Execute)}: {TargetName} is null or empty!");
			}
			FinishEffect();
		}
	}
}
