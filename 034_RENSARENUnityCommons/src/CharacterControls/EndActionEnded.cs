/*
 * At the chosen callback, uses SendMessage to call each method named EndActionEnded on the
 * components of the animator's GameObject.
 */
using UnityEngine;

namespace RENSAREN.UnityCommons.CharacterControls {
    public class EndActionEnded : AnApplyOnStateBehaviour {
        protected override void ApplyChange(Animator animator)
        {
            animator.gameObject.SendMessage("EndActionEnded");
        }
    }
}
