/*
 * Do-nothing IAnchorController: every anchor name resolves to the transform given at construction,
 * and Update, the ignore list and visibility toggles have no effect.
 */
using UnityEngine;

namespace RENSAREN.UnityCommons.Animation
{
    public class NullAnchorController : IAnchorController
    {
        private readonly Transform mTransform;

        public NullAnchorController(Transform transform)
        {
            mTransform = transform;
        }

        public void Update()
        {
        }

        public Transform Get(string anchorName)
        {
            // Any name gives the same transform, without the warning AnchorController logs.
            return mTransform;
        }

        public void AddIgnored(GameObject gameObject)
        {
        }

        public void RemoveIgnored(GameObject gameObject)
        {
        }

        public void SetAll(bool enabled)
        {
        }
    }
}
