/*
 * Sets the target's attacker direction to point from VisualEffectParameters.TargetWorldPosition
 * toward the target object's current position, scaled by Force. The effect finishes on the next
 * Update.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using UnityEngine;

namespace RENSAREN.UnityCommons.Effects {
	internal class ApplyForceFromTargetDirectionEffect : AVisualEffect {
		[UsedImplicitly]
		public float Force;

		private bool mStarted;

		protected override void Execute() {
			var direction = (VisualEffectParameters.Target.GameObject.transform.position - VisualEffectParameters.TargetWorldPosition).normalized*Force;

			VisualEffectParameters.Target.SetAttackerDirection(direction);
			mStarted = true;
		}

		[UsedImplicitly]
		private void Update() {
			if (!mStarted) {
				return;
			}
			OwningTimeline.EffectFinished(this);
			mStarted = false;
		}
	}
}
