/*
 * Pushes the target along the line from the source's "muzzle" anchor to the target's "body"
 * anchor. The normalized direction, scaled by Force, goes to the target's SetAttackerDirection,
 * and the effect reports itself finished on the first Update after Execute.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using UnityEngine;

namespace RENSAREN.UnityCommons.Effects {
	internal class ApplyForceFromMuzzleDirection : AVisualEffect {
		[UsedImplicitly]
		public float Force;
		private bool mStarted;

		protected override void Execute() {
			var sourceController = VisualEffectParameters.Source;
			var targetController = VisualEffectParameters.Target;

			var sourcePosition = sourceController.Anchors.Get("muzzle").position;
			var targetPosition = targetController.Anchors.Get("body").position;
			var direction = (targetPosition - sourcePosition).normalized*Force;

			VisualEffectParameters.Target.SetAttackerDirection(direction);
			mStarted = true;
		}

		private void Update() {
			if (!mStarted) {
				return;
			}
			mStarted = false;
			OwningTimeline.EffectFinished(this);
		}
	}
}
