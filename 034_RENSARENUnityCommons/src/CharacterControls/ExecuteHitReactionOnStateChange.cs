/*
 * When ApplyChange runs, looks for a HitReactionExtension on the animator's own game object and
 * asks it to execute the effector named HitEffectorName; without that component nothing happens.
 */
using RENSAREN.UnityCommons.ThirdPartyExtension;
using UnityEngine;

namespace RENSAREN.UnityCommons.CharacterControls
{
    public class ExecuteHitReactionOnStateChange : AnApplyOnStateBehaviour
    {
        public string HitEffectorName;

        protected override void ApplyChange(Animator animator)
        {
            var hitReactionExtension = animator.gameObject.GetComponent<HitReactionExtension>();

            if (hitReactionExtension != null)
                hitReactionExtension.ExecuteHitEffectEffector(HitEffectorName);
        }
    }
}
