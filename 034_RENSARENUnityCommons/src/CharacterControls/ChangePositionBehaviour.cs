/*
 * Moves the animated object by Change, taken in its own rotated frame, when the base class calls
 * ApplyChange.
 */
using UnityEngine;

namespace RENSAREN.UnityCommons.CharacterControls
{
    public class ChangePositionBehaviour : AnApplyOnStateBehaviour
    {
        public Vector3 Change;

        protected override void ApplyChange(Animator animator)
        {
            var transform = animator.transform;
            transform.position += transform.rotation * Change;
        }
    }
}
