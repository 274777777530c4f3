/*
 * Slides the animator's object by a fixed offset over the course of one state. Entry records the
 * start and the target, each update interpolates by state progress, and exit snaps the object to
 * the target.
 */
using UnityEngine;

namespace RENSAREN.UnityCommons.CharacterControls
{
    public class MoveBehaviour : StateMachineBehaviour
    {
        public Vector3 Direction = new Vector3(0.4f, 0f, 0f);
        private Vector3 mCurrentPosition;
        private Vector3 mTargetPosition;

        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            mCurrentPosition = animator.transform.position;

            var modifiedDirection = Direction;

            // With Switch true, the default Direction (0.4, 0, 0) becomes (-0.4, 0, 0), mirroring
            // the move.
            if (animator.GetBool("Switch"))
                modifiedDirection = -modifiedDirection;

            mTargetPosition = mCurrentPosition + modifiedDirection;
        }

        public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            // Vector3.Lerp clamps normalized time to 1, so a looping state stays at the target
            // after its first cycle.
            animator.transform.position = Vector3.Lerp(mCurrentPosition, mTargetPosition, stateInfo.normalizedTime);
        }

        public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            // Leaving the state early still jumps the object straight to the target.
            animator.transform.position = mTargetPosition;
        }
    }
}
