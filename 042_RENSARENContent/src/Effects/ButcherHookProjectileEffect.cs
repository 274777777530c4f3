/*
 * Drives a ButcherHarpoon found on the source's hook anchor, aims it at a named target anchor and
 * either shoots or recalls it, passing this effect along; it returns quietly if the anchor or the
 * component is missing.
 */
using UnityEngine;

namespace RENSAREN.Content.Effects
{
	public class ButcherHookProjectileEffect : BaseEffect
	{
		ButcherHarpoon harpoon;

		public bool shootOrRecall = true;

		public string targetAnchor;
		public float duration;

		protected override void EffectExecute()
		{
			Transform hookAnchor = SourceAnchors.FindAnchor("anchor_hook");
			if (hookAnchor == null) return;

			harpoon = hookAnchor.GetComponent<ButcherHarpoon>();
			if (harpoon == null) return;

			harpoon.target = TargetAnchors.FindAnchor(targetAnchor);

			harpoon.duration = duration;
			harpoon.enabled = true;

			if (shootOrRecall)
				harpoon.shoot(this);
			else
				harpoon.recall(this);
		}

		public override void ResetAndDeactivate()
		{
			if (harpoon == null)
				return;

			// On reset, a recall effect whose harpoon is still stuck recalls it.
			if (harpoon.phase == ButcherHarpoon.ButcherHarpoonPhase.stuck && !shootOrRecall)
				harpoon.recall(this);
		}
	}
}
