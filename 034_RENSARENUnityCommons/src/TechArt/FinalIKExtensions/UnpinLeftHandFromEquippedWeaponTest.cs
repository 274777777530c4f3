/*
 * Reverses the left-hand pin on the target root's FullBodyBipedIK by zeroing the effector, arm
 * mapping and left elbow bend weights and clearing the effector target. It fails only when that
 * component is missing.
 */
using RootMotion.FinalIK;
using UnityEngine;

namespace RENSAREN.UnityCommons.TechArt.FinalIKExtensions
{
    public class UnpinLeftHandFromEquippedWeaponTest : ASetFinalIkParameterBehaviour
    {
        public override bool Execute(GameObject target)
        {
            var ik = target.GetComponent<FullBodyBipedIK>();
            if (ik != null)
            {
                ik.solver.leftHandEffector.positionWeight = 0f;
                ik.solver.leftHandEffector.rotationWeight = 0f;
                ik.solver.leftArmMapping.weight = 0f;
                ik.solver.chain[1].bendConstraint.weight = 0f;

                ik.solver.leftHandEffector.target = null;

                return true;
            }

            return false;
        }
    }
}
