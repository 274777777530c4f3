/*
 * Rotates the animator's transform by adding Change, in Euler degrees, to its local angles;
 * repeated firings accumulate.
 */
using UnityEngine;

namespace RENSAREN.UnityCommons.CharacterControls {
    public class ChangeOrientationBehaviour : AnApplyOnStateBehaviour {
        public Vector3 Change;

        protected override void ApplyChange(Animator animator)
        {
            animator.transform.localEulerAngles += Change;
        }
    }
}
