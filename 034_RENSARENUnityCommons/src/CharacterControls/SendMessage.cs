using UnityEngine;

namespace RENSAREN.UnityCommons.CharacterControls
{
    /// <summary>
    /// Sends a message to the game object.
    /// </summary>
    public class SendMessage : AnApplyOnStateBehaviour
    {
        /// <summary>
        /// FunctionName is called on every component of the animated object that defines it, with
        /// Message as argument.
        /// </summary>
        public string FunctionName;
        public string Message;

        protected override void ApplyChange(Animator animator)
        {
            animator.gameObject.SendMessage(FunctionName, Message);
        }
    }
}
