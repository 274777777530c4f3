/*
 * Clears the animator trigger ParameterName on each ApplyChange, so a pending trigger no longer
 * causes a transition.
 */
using UnityEngine;

namespace RENSAREN.UnityCommons.CharacterControls
{
    public class ResetTriggerOnStateChange : AnApplyOnStateBehaviour
    {
        public string ParameterName;

        protected override void ApplyChange(Animator animator)
        {
            animator.ResetTrigger(ParameterName);
        }
    }
}
