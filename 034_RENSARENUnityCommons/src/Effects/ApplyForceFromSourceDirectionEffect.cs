/*
 * Computes the direction from the source's GameObject position to the target's, scales it by Force
 * and hands it to the target's SetAttackerDirection. Completion is deferred to the next Update.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using UnityEngine;

namespace RENSAREN.UnityCommons.Effects {
	internal class ApplyForceFromSourceDirectionEffect : AVisualEffect {
		[UsedImplicitly]
		public float Force;

		private bool mStarted;

		protected override void Execute() {
			var sourceObjectController = VisualEffectParameters.Source;
			var targetObjectController = VisualEffectParameters.Target;

			var sourceOrigin = sourceObjectController.GameObject.transform.position;
			var direction = (targetObjectController.GameObject.transform.position - sourceOrigin).normalized*Force;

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
