/*
 * Points the target root's AimIK and LookAtIK at AimTarget, or at a named child of it, once the
 * weapon under the right-hand anchor has both a left-hand effector and an aim transform. The AimIK
 * aims from the weapon's aim transform and, when present, is handed to the Recoil component; both
 * solvers get full weight. It returns true even when neither solver exists.
 */
using System.Linq;
using RootMotion.FinalIK;
using UnityEngine;

namespace RENSAREN.UnityCommons.TechArt.FinalIKExtensions
{
    public class SetFinalIKTargetParametersTest : ASetFinalIkParameterBehaviour
    {
        private const string ANCHOR_HAND = "_anchor_handR";
        private const string EFFECTOR_HAND_L = "effector_handL";
        private const string ANCHOR_AIMTRANSFORM = "_anchor_aimTransform";

        public GameObject AimTarget;
        public string AimTargetSubTarget;

        public override bool Execute(GameObject target)
        {
            var weapon = target.GetComponentsInChildren<Transform>().FirstOrDefault(t => t.name.Contains(ANCHOR_HAND));
            if (weapon != null)
            {
                var effectorL = weapon.GetComponentsInChildren<Transform>().FirstOrDefault(t => t.name.Contains(EFFECTOR_HAND_L));
                var aimTransform = weapon.GetComponentsInChildren<Transform>().FirstOrDefault(t => t.name.Contains(ANCHOR_AIMTRANSFORM));
                // The left-hand effector is only checked for presence; it is not assigned anywhere
                // here.
                if (effectorL != null && aimTransform != null)
                {
                    // IK target is also the look at target (full look at ik)
                    var ik = target.GetComponent<AimIK>();
                    var lookIk = target.GetComponent<LookAtIK>();

                    // AimTarget must be assigned before this runs.
                    var targetTransform = AimTarget.transform;

                    if (ik != null)
                    {
                        if (!string.IsNullOrEmpty(AimTargetSubTarget))
                        {
                            // Substring match over AimTarget and its children, first in hierarchy
                            // order; without a match, AimTarget itself is used.
                            var t = targetTransform.GetComponentsInChildren<Transform>().FirstOrDefault(s => s.name.Contains(AimTargetSubTarget));
                            if (t != null)
                            {
                                targetTransform = t;
                            }
                        }

                        ik.solver.target = targetTransform;
                        ik.solver.transform = aimTransform;

                        var recoil = target.GetComponent<Recoil>();
                        if (recoil != null)
                        {
                            recoil.aimIK = ik;
                        }

                        ik.solver.IKPositionWeight = 1;
                    }

                    if (lookIk != null)
                    {
                        lookIk.solver.target = targetTransform;
                        // The look solver follows the same resolved transform, so head and weapon
                        // aim at one point.
                        lookIk.solver.SetLookAtWeight(1f);
                    }

                    return true;
                }
            }

            return false;
        }
    }
}
