/*
 * Writes the fixed float Value into the animator parameter ParameterName each time the base
 * behaviour calls ApplyChange.
 */
using UnityEngine;

namespace RENSAREN.UnityCommons.CharacterControls
{
    public class SetFloatParameterOnStateChange : AnApplyOnStateBehaviour
    {
        public string ParameterName;
        public float Value;

        protected override void ApplyChange(Animator animator)
        {
            animator.SetFloat(ParameterName, Value);
        }
    }
}
