/*
 * Writes the fixed integer Value into the animator parameter ParameterName each time the base
 * behaviour calls ApplyChange.
 */
using UnityEngine;

namespace RENSAREN.UnityCommons.CharacterControls
{
    public class SetIntParameterOnStateChange : AnApplyOnStateBehaviour
    {
        public string ParameterName;
        public int Value;

        protected override void ApplyChange(Animator animator)
        {
            animator.SetInteger(ParameterName, Value);
        }
    }
}
