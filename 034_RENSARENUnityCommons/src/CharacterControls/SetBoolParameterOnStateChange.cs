/*
 * Writes the fixed bool Value into the animator parameter ParameterName each time the base
 * behaviour calls ApplyChange.
 */
using UnityEngine;

namespace RENSAREN.UnityCommons.CharacterControls
{
    public class SetBoolParameterOnStateChange : AnApplyOnStateBehaviour
    {
        public string ParameterName;
        public bool Value;

        protected override void ApplyChange(Animator animator)
        {
            animator.SetBool(ParameterName, Value);
        }
    }
}
