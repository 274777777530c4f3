/*
 * Places a GameObject at a named anchor of the target controller, either by moving Target itself
 * or by instantiating a copy of it there. It then copies the anchor's rotation unless told not to,
 * applies the fixed offset and rotation, and reports itself finished within the same call.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using UnityEngine;

namespace RENSAREN.UnityCommons.Effects {
	[UsedImplicitly]
	internal class AlignWithAnchorEffect : AVisualEffect {
		[UsedImplicitly]
		public string Anchor = string.Empty;

		[UsedImplicitly]
		public bool IgnoreAnchorRotation;

		[UsedImplicitly]
		public bool MakeInstance;

		[UsedImplicitly]
		public Vector3 Rotation = Vector3.zero;
		[UsedImplicitly]
		public GameObject Target;

		[UsedImplicitly]
		public Vector3 Translation = Vector3.zero;

		protected override void Execute() {
			var anchor = TargetObjectController.Anchors.Get(Anchor);
			var target = Target;
			if (MakeInstance) {
				target = Instantiate(Target, anchor.position, Quaternion.identity);
			}
			else {
				target.transform.position = anchor.position;
			}

			if (!IgnoreAnchorRotation) {
				target.transform.rotation = anchor.rotation;
			}

			// Translate and Rotate work in the object's local axes by default, so the offset
			// follows the anchor's orientation copied just above.
			if (Translation != Vector3.zero) {
				target.transform.Translate(Translation);
			}
			if (Rotation != Vector3.zero) {
				target.transform.Rotate(Rotation);
			}
			OwningTimeline.EffectFinished(this);
		}
	}
}
