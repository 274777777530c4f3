/*
 * On entering its state, snaps the animator's facing and local position to values that a
 * SideStepBehaviour on the same animator wrote when its own state was entered; before that, both
 * are zero vectors.
 */
using UnityEngine;

namespace RENSAREN.UnityCommons.CharacterControls
{
    public class SideStepFinishedBehaviour : StateMachineBehaviour
    {
        [System.NonSerialized]
        public Vector3 Forward;
        [System.NonSerialized]
        public Vector3 LocalPosition;

        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            animator.transform.forward = Forward;
            animator.transform.localPosition = LocalPosition;
        }
    }
}
