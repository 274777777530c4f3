/*
 * Disables the first LookIkManager found on the target or its children. It returns true even when
 * none exists, so a chain never stops at this step.
 */
using UnityEngine;

namespace RENSAREN.UnityCommons.TechArt.FinalIKExtensions
{
    public class DisableLookIkManagerTest : ASetFinalIkParameterBehaviour
    {
        public override bool Execute(GameObject target)
        {
            var lookIkManager = target.GetComponentInChildren<LookIkManager>();
            if (lookIkManager != null)
            {
                lookIkManager.enabled = false;
            }
            return true;
        }
    }
}
