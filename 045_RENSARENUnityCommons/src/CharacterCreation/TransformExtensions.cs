/*
 * Depth-first search below a Transform for a descendant whose name matches, either by exact string
 * equality or by a caller-supplied comparison; the starting transform itself is never tested.
 */
using System;
using UnityEngine;

namespace RENSAREN.UnityCommons.CharacterCreation
{
    public static class TransformExtensions
    {
        public static Transform FindChildRecursively(this Transform self, string childName)
        {
            return self.FindChildRecursively(childName, (a, b) => a == b);
        }

        public static Transform FindChildRecursively(this Transform self, string childName, Func<string, string, bool> compareFunction)
        {
            Transform target = null;
            // Each direct child is tested before its own subtree is searched, so the first match
            // in pre-order wins, not the shallowest one; null comes back when nothing matches.
            foreach (Transform child in self)
            {
                if (compareFunction(child.name, childName))
                    return child;
                target = child.FindChildRecursively(childName, compareFunction);
                if (target != null)
                {
                    break;
                }
            }
            return target;
        }
    }
}
