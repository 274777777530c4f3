/*
 * Whenever the base behaviour calls ApplyChange, copies the current value of the bool parameter
 * SourceName into TargetName on the same animator.
 */
using UnityEngine;

namespace RENSAREN.UnityCommons.CharacterControls
{
    public class CopyBoolParameterOnStateChange : AnApplyOnStateBehaviour
    {
        public string SourceName;
        public string TargetName;

        protected override void ApplyChange(Animator animator)
        {
            animator.SetBool(TargetName, animator.GetBool(SourceName));
        }
    }
}
