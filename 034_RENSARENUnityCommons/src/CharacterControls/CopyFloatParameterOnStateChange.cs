/*
 * When the base class's chosen callback fires, copies the float parameter SourceName into
 * TargetName on the same animator.
 */
using UnityEngine;

namespace RENSAREN.UnityCommons.CharacterControls {
    public class CopyFloatParameterOnStateChange : AnApplyOnStateBehaviour {
        public string SourceName;
        public string TargetName;

        protected override void ApplyChange(Animator animator)
        {
            animator.SetFloat(TargetName, animator.GetFloat(SourceName));
        }
    }
}
