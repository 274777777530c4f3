/*
 * Sends Message to PublishAnimationEvent on the animator's game object once per entry into the
 * state, as soon as state progress reaches Threshold.
 */
using UnityEngine;

namespace RENSAREN.UnityCommons.CharacterControls
{
    public class PublishAnimationEventOnStateProgress : StateMachineBehaviour
    {
        private bool mIsExecuted;
        public string Message;
        public float Threshold;

        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            base.OnStateEnter(animator, stateInfo, layerIndex);
            // Re-arms the one-shot flag, so every entry into the state can publish again.
            mIsExecuted = false;
        }

        public override void OnStateUpdate(Animator animator, AnimatorStateInfo animatorStateInfo, int layerIndex)
        {
            if (!mIsExecuted)
                if (animatorStateInfo.normalizedTime >= Threshold)
                {
                    mIsExecuted = true;

                    animator.gameObject.SendMessage("PublishAnimationEvent", Message);
                }
        }
    }
}
