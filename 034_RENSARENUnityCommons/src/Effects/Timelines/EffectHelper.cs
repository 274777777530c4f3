/*
 * Finds the first transform under the hand anchor, the anchor itself included, whose name contains
 * muzzleAnchorName. If either the anchor or a match is missing, it falls back to the source's root
 * transform.
 */
using System.Linq;
using RENSAREN.UnityCommons.Animation;
using UnityEngine;

namespace RENSAREN.UnityCommons.Effects.Timelines {
    public static class EffectHelper {
        public static Transform GetMuzzleAnchorForEquippedWeapon(IUnityEntityController source, string handAnchorName, string muzzleAnchorName) {
            Transform handAnchor = source.Anchors.Get(handAnchorName);

            if (handAnchor != null) {
                Transform anchor = handAnchor
                    .GetComponentsInChildren<Transform>().FirstOrDefault(t => t.name.Contains(muzzleAnchorName));

                if (anchor != null) {
                    return anchor;
                }
            }

            return source.GameObject.transform;
        }
    }
}
