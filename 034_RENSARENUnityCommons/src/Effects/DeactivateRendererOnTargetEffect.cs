/*
 * Hides the target by disabling the Renderers on active objects in its hierarchy, then finishes at
 * once; a null controller just finishes.
 */
using UnityEngine;

namespace RENSAREN.UnityCommons.Effects {
	public class DeactivateRendererOnTargetEffect : AVisualEffect {
		protected override void Execute() {
			if (TargetObjectController != null) {
				foreach (var renderer in TargetObjectController.GameObject.GetComponentsInChildren<Renderer>()) {
					renderer.enabled = false;
				}
			}

			OwningTimeline.EffectFinished(this);
		}
	}
}
