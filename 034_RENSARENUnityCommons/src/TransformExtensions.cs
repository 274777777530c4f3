/*
 * Small GameObject and Transform helpers for parenting, aligning to another transform and finding
 * a direct child by name.
 */
namespace RENSAREN.UnityCommons
{
    using Dalvevio.Unity.Implementations.Utilities;
    using Core.Compatibility.Coverage;
    using Core.Compatibility.Logging;
    using UnityEngine;

    [IgnoreForCoverage]
    public static class TransformExtensions
    {
        public static void AttachToParent(this GameObject child, Transform parent)
        {
            // With worldPositionStays false, the child keeps its local position, rotation and
            // scale, so it takes on its new parent's placement instead of staying where it was in
            // world space.
            child.transform.SetParent(parent, false);
        }

        public static void AttachToParentAndApplyReferenceTransforms(this GameObject child, Transform parent, Transform reference)
        {
            child.transform.SetParent(parent, false);
            // Copied after parenting, so the reference's local values now apply relative to the
            // new parent; scale is left as it is.
            child.transform.localPosition = reference.localPosition;
            child.transform.localRotation = reference.localRotation;
        }

        public static void AlignWithTransform(this GameObject target, Transform source)
        {
            // Copies world position and rotation; scale is not touched.
            target.transform.position = source.position;
            target.transform.rotation = source.rotation;
        }

        public static void AlignWithTransform(this GameObject target, Transform source, bool rotate, Vector3 positionOffset)
        {
            // The offset is added in world space and is not rotated by the source's rotation.
            target.transform.position = source.position + positionOffset;
            if (rotate)
            {
                target.transform.rotation = source.rotation;
            }

        }

        public static Transform FindChildIgnoreCase(this Transform parent, string name)
        {
            // Only direct children are searched, in child order; the first match is returned, or
            // null when none matches.
            foreach (Transform child in parent)
            {
                // Invariant-culture comparison that ignores case, so "Head" matches "HEAD".
                if (string.Equals(child.name, name, System.StringComparison.InvariantCultureIgnoreCase))
                {
                    return child;
                }
            }

            return null;
        }


    }
}
