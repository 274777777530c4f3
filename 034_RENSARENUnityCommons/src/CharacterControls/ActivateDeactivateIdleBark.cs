/*
 * Turns the BarkOnIdle component on the animator's own GameObject on when the animator enters the
 * sub-state machine carrying this behaviour, and off when it leaves. If that GameObject has no
 * such component, both callbacks do nothing.
 */
using PixelCrushers.DialogueSystem;

using UnityEngine;

namespace RENSAREN.UnityCommons.CharacterControls {
    public class ActivateDeactivateIdleBark : StateMachineBehaviour {
		public override void OnStateMachineEnter(Animator animator, int stateMachinePathHash)
        {
            var bark = animator.GetComponent<BarkOnIdle>();
			if (bark != null)
			{
				bark.enabled = true;
			}
        }

        public override void OnStateMachineExit(Animator animator, int stateMachinePathHash)
		{
            var bark = animator.GetComponent<BarkOnIdle>();

			if (bark != null)
			{
				bark.enabled = false;
			}
        }
    }
}
