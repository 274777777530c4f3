/*
 * Writes Value into the float parameter ParameterName exactly once per entry into the state, on
 * the first update whose normalized time reaches Threshold.
 */
using UnityEngine;

namespace RENSAREN.UnityCommons.CharacterControls
{
    public class SetFloatOnStateProgress : StateMachineBehaviour
    {
        private bool mIsExecuted;
        public string ParameterName;
        public float Threshold;
        public float Value;

        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            base.OnStateEnter(animator, stateInfo, layerIndex);
            // Clearing the flag here lets every new entry into the state write the float again.
            mIsExecuted = false;
        }

        public override void OnStateUpdate(Animator animator, AnimatorStateInfo animatorStateInfo, int layerIndex)
        {
            if (!mIsExecuted)
                if (animatorStateInfo.normalizedTime >= Threshold)
                {
                    mIsExecuted = true;

                    animator.SetFloat(ParameterName, Value);
                }
        }
    }
}
