/*
 * Replaces every material slot of the renderers under the source or target controller, chosen by
 * EffectTarget, with ReplacementMaterial, then finishes immediately.
 */
using System.Linq;
using UnityEngine;

namespace RENSAREN.UnityCommons.Effects {
	internal class SwitchMaterialEffect : AVisualEffect {
		public string RendererName = string.Empty;
		public Material ReplacementMaterial;

		protected override void Execute() {
			var targetController = EffectTarget == EffectTarget.Source
									   ? VisualEffectParameters.Source
									   : VisualEffectParameters.Target;
			// A non-empty RendererName keeps only the renderers whose names contain it, compared
			// case-sensitively.
			var renderers = !string.IsNullOrEmpty(RendererName)
								? targetController.GameObject.GetComponentsInChildren<Renderer>().Where(r => r.name.Contains(RendererName))
							    : targetController.GameObject.GetComponentsInChildren<Renderer>();
			foreach (var renderer in renderers) {
				// The slots are filled in the returned array, which is then assigned back to the
				// renderer as a whole.
				var newMaterialArray = renderer.materials;
				for (var i = 0; i < newMaterialArray.Length; i++) {
					newMaterialArray[i] = ReplacementMaterial;
				}
				renderer.materials = newMaterialArray;
			}
			OwningTimeline.EffectFinished(this);
		}
	}
}
