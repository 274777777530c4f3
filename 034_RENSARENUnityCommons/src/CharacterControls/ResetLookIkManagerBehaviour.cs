/*
 * On ApplyChange, finds the first LookIkManager on the animator's object or its children and calls
 * its Reset; if none exists, nothing happens.
 */
using RENSAREN.UnityCommons.TechArt.FinalIKExtensions;
using UnityEngine;

namespace RENSAREN.UnityCommons.CharacterControls
{
    public class ResetLookIkManagerBehaviour : AnApplyOnStateBehaviour
    {
        protected override void ApplyChange(Animator animator)
        {
            var lookIkManager = animator.GetComponentInChildren<LookIkManager>();

            if (lookIkManager != null)
            {
                lookIkManager.Reset();
            }
        }
    }
}
