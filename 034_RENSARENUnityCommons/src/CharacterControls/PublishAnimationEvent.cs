/*
 * On ApplyChange, passes Message to every PublishAnimationEvent method on the animator's game
 * object by using Unity's SendMessage.
 */
using UnityEngine;

namespace RENSAREN.UnityCommons.CharacterControls
{
    public class PublishAnimationEvent : AnApplyOnStateBehaviour
    {
        public string Message;

        protected override void ApplyChange(Animator animator)
        {
            animator.gameObject.SendMessage("PublishAnimationEvent", Message);
        }
    }
}
