/*
 * Animates a pulse that travels repeatedly across the MeshRenderer objects under this object. Each
 * cycle lasts AnimationDuration, and objects near the pulse's current position grow above
 * DefaultScale.
 */
using System.Linq;
using UnityEngine;
using JetBrains.Annotations;

namespace RENSAREN.UnityCommons.Effects {
	public class TrajectoryAnimationEffect : MonoBehaviour {
		[UsedImplicitly]
		public float AnimationDuration = 1f;
		[UsedImplicitly]
		public float ScaleTime = 0.1f;
		[UsedImplicitly]
		public float ScaleStrength = 0.5f;
		[UsedImplicitly]
		public float DefaultScale = 0.1f;
		private float mEffectTimer;

		[UsedImplicitly]
		private void Update() {
			var children = GetComponentsInChildren<MeshRenderer>().Select(m => m.transform).ToList();

			// Calculate Time
			var time = (Time.time - mEffectTimer) / AnimationDuration;
			if(time >= 1.0f) {
				mEffectTimer = Time.time;
				time = 0.0f;
			}

			// Scale Children
			var distance = 1.0f / children.Count();
			for(var i = 0; i < children.Count(); i++) {
				// With 5 children and time 0.4, child 2 has relation 0 and, at the defaults, a
				// scale of 0.1 + 0.5·0.1 = 0.15, while child 1 (relation 0.2) stays at 0.1.
				var relation = Mathf.Abs(distance * i - time);
				children[i].localScale = Vector3.one * (DefaultScale + ScaleStrength * Mathf.Clamp01(ScaleTime - relation));
			}
		}
	}
}
