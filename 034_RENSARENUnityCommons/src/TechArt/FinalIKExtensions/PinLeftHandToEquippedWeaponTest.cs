/*
 * Pins the target's left hand to an effector found under the right-hand weapon anchor, using the
 * FullBodyBipedIK and UpdateFinalIKComponents on the target root. It turns the left hand effector
 * and arm mapping fully on and, where possible, gives the left elbow a bend goal. It returns false
 * when the anchor, the effector or either component is missing, which stops a chain of steps.
 */
using System.Linq;
using JetBrains.Annotations;
using RootMotion.FinalIK;
using UnityEngine;

namespace RENSAREN.UnityCommons.TechArt.FinalIKExtensions
{
    public class PinLeftHandToEquippedWeaponTest : ASetFinalIkParameterBehaviour
    {
        public string WeaponHandAnchor = "_anchor_handR";
        public string EffectorHand = "effector_handL";

        private const string EFFECTOR_HANDL = "effector_handL";
        private const string BENDGOAL_ELLBOWL = "bendGoal_ellbowL";

        public override bool Execute(GameObject target)
        {
            // This is an exact name match, unlike the substring match used for the effector.
            var weapon = target.GetComponentsInChildren<Transform>().FirstOrDefault(t => t.name == WeaponHandAnchor);
            if (weapon != null)
            {
                // assign effectors
                var effector = weapon.GetComponentsInChildren<Transform>().FirstOrDefault(t => t.name.Contains(EffectorHand));
                // With default field values both searches look for the same name, so the second
                // one matters only when EffectorHand has been changed.
                if (effector == null)
                {
                    effector = weapon.GetComponentsInChildren<Transform>().FirstOrDefault(t => t.name.Contains(EFFECTOR_HANDL));
                }
                if (effector != null)
                {
                    var updateFik = target.GetComponent<UpdateFinalIKComponents>();
                    var ik = target.GetComponent<FullBodyBipedIK>();

                    if (ik != null && updateFik != null)
                    {
                        updateFik.LeftHandEffectorTarget = effector;

                        ik.solver.leftHandEffector.positionWeight = 1;
                        ik.solver.leftHandEffector.rotationWeight = 1;
                        ik.solver.leftArmMapping.weight = 1;

                        // chain[1] is the left arm chain in FullBodyBipedIK's ordering.
                        var bendGoal = ik.solver.chain[1].bendConstraint.bendGoal;
                        if (bendGoal == null)
                        {
                            // prevent ugly anatomically incorrect twisting of prefab elbow without original bind up
                            var goal = target.transform.Find(BENDGOAL_ELLBOWL);
                            if (goal != null)
                            {
                                ik.solver.chain[1].bendConstraint.bendGoal = goal;
                                bendGoal = goal;
                            }
                        }
                        // Uses the current bend goal, including one assigned just above.
                        ik.solver.chain[1].bendConstraint.weight = bendGoal != null ? 1f : 0f;

                        return true;
                    }
                }
            }

            return false;
        }
    }
}
