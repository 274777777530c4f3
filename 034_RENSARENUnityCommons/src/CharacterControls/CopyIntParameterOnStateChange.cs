/*
 * When the base class's chosen callback fires, copies the integer parameter SourceName into
 * TargetName on the same animator.
 */
using UnityEngine;

namespace RENSAREN.UnityCommons.CharacterControls {
    public class CopyIntParameterOnStateChange : AnApplyOnStateBehaviour {
        public string SourceName;
        public string TargetName;

        protected override void ApplyChange(Animator animator)
        {
            animator.SetInteger(TargetName, animator.GetInteger(SourceName));
        }
    }
}
