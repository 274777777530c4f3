/*
 * When the base behaviour applies its change, sets BeingHitCrouched to 1 if both Awareness and
 * Crouched exceed 0.9.
 */
using UnityEngine;

namespace RENSAREN.UnityCommons.CharacterControls
{
    public class WasCrouchedBeforeOnStateChange : AnApplyOnStateBehaviour
    {
        private const string BEING_HIT_CROUCHED = "BeingHitCrouched";
        private const string AWARENESS = "Awareness";
        private const string CROUCHED = "Crouched";

        protected override void ApplyChange(Animator animator)
        {
            float awareness = animator.GetFloat(AWARENESS);
            float crouched = animator.GetFloat(CROUCHED);
            // Both must exceed 0.9; for example 0.95 and 0.8 leave the parameter untouched. It is
            // never reset to 0 here.
            if (awareness > 0.9f && crouched > 0.9f)
            {
                animator.SetFloat(BEING_HIT_CROUCHED, 1);
            }
        }
    }
}
