/*
 * Removes the Colliders on active objects in the target's hierarchy; Unity carries out the
 * destruction after the current update rather than immediately. A null controller just finishes.
 */
using UnityEngine;

namespace RENSAREN.UnityCommons.Effects {
	internal class DestroyColliderOnTargetEffect : AVisualEffect {
		protected override void Execute() {
			if (TargetObjectController != null) {
				foreach (var collider in TargetObjectController.GameObject.GetComponentsInChildren<Collider>()) {
					Object.Destroy(collider);
				}
			}

			OwningTimeline.EffectFinished(this);
		}
	}
}
