/*
 * Disables the Colliders in the target's hierarchy, skipping inactive objects as
 * GetComponentsInChildren does by default, and finishes at once; a null controller just finishes.
 */
using UnityEngine;

namespace RENSAREN.UnityCommons.Effects {
	internal class DeactivateColliderOnTargetEffect : AVisualEffect {
		protected override void Execute() {
			if (TargetObjectController != null) {
				foreach (var collider in TargetObjectController.GameObject.GetComponentsInChildren<Collider>()) {
					collider.enabled = false;
				}
			}

			OwningTimeline.EffectFinished(this);
		}
	}
}
