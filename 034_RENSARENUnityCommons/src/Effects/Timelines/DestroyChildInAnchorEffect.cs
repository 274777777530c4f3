/*
 * Destroys the first object held under one of the source's anchors and then finishes at once,
 * logging an error when the anchor holds nothing.
 */
using UnityEngine;

namespace RENSAREN.UnityCommons.Effects.Timelines
{
    public class DestroyChildInAnchorEffect : AVisualEffect
    {
        public string AnchorName = "handR";
        
        protected override void Execute()
        {
            var source = VisualEffectParameters.Source;
            var weaponSlot = source.Anchors.Get(AnchorName).GetComponentsInChildren<Transform>();
            // The array starts with the anchor's own Transform, so at least two entries are needed
            // and index 1 is its first descendant.
            if (weaponSlot.Length >= 2)
            {
                var item = weaponSlot[1];
                Destroy(item.gameObject);
            }
            else
            {
                Debug.LogError($"Could not find an item in {AnchorName} for {source.GameObject}");
            }
            FinishEffect();
        }
    }
}
