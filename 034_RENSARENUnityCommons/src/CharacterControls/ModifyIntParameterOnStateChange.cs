/*
 * Adds Modifier to the integer parameter ParameterName on each ApplyChange, so repeated calls
 * accumulate; for example, 3 with Modifier -1 becomes 2.
 */
using UnityEngine;

namespace RENSAREN.UnityCommons.CharacterControls
{
    public class ModifyIntParameterOnStateChange : AnApplyOnStateBehaviour
    {
        public int Modifier;
        public string ParameterName;

        protected override void ApplyChange(Animator animator)
        {
            var oldValue = animator.GetInteger(ParameterName);
            animator.SetInteger(ParameterName, oldValue + Modifier);
        }
    }
}
