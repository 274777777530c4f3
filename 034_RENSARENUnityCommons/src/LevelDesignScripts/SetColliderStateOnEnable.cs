/*
 * On enable, sets every target's collider to Enable, and its descendants' colliders too unless
 * IgnoreChildren is set.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using RENSAREN.Core.Compatibility.Coverage;
using UnityEngine;

namespace RENSAREN.UnityCommons.LevelDesignScripts
{
    [IgnoreForCoverage]
    public class SetColliderStateOnEnable : MonoBehaviour
    {
        [UsedImplicitly]
        public bool Enable;

        [UsedImplicitly]
        public bool IgnoreChildren;

        [UsedImplicitly]
        public Transform[] TargetTransform;

        void OnEnable()
        {
            // With IgnoreChildren, the first target is set here and again in the loop with the
            // same value. An empty array makes this index throw.
            if (IgnoreChildren)
            {
                var col = TargetTransform[0].GetComponent<Collider>();
                if (col != null)
                    col.enabled = Enable;
            }

            // GetComponent reads only the target itself; colliders on its children are also set
            // unless IgnoreChildren is true.
            foreach (var target in TargetTransform)
            {
                var col = target.GetComponent<Collider>();
                if (col != null)
                    col.enabled = Enable;
                if (!IgnoreChildren)
                    foreach (var childCol in target.GetComponentsInChildren<Collider>())
                        childCol.enabled = Enable;
            }
        }
    }
}
