/*
 * When the base behaviour applies its change, sends the "StartActionEnded" message to the
 * Animator's GameObject, to be handled by a script on that object.
 */
using UnityEngine;

namespace RENSAREN.UnityCommons.CharacterControls
{
    public class StartActionEnded : AnApplyOnStateBehaviour
    {
        protected override void ApplyChange(Animator animator)
        {
            animator.gameObject.SendMessage("StartActionEnded");
        }
    }
}
