/*
 * Turns the animated object around its local Y axis while an animator state plays, by an angle
 * read from a float parameter on entry. OnStateEnter fixes the start and target Euler angles, and
 * OnStateUpdate blends between them each frame over Duration seconds.
 */
using UnityEngine;

namespace RENSAREN.UnityCommons.CharacterControls
{
    public class ChangeOrientationOverTimeBehaviour : StateMachineBehaviour
    {
        public bool InvertOrientationValue;
        private Vector3 mOriginalOrientation;
        private float mT;
        private Vector3 mTargetOrientation;
        private Transform mTransform;
        public float Duration = 1f;
        public string ParameterName = string.Empty;

        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            mT = 0.0f;
            mTransform = animator.transform;
            mOriginalOrientation = mTransform.localEulerAngles;
            var angle = animator.GetFloat(ParameterName);
            if (InvertOrientationValue)
                angle *= -1f;
            mTargetOrientation = mOriginalOrientation + new Vector3(0, angle, 0);
        }

        public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            // A Duration near zero snaps straight to the target rather than dividing by it.
            if (Mathf.Abs(Duration) < 0.0001f)
            {
                mTransform.localEulerAngles = mTargetOrientation;
            }
            else
            {
                mT += Time.deltaTime;
                // Lerp clamps t at 1, so the target holds once Duration has passed; e.g. 90
                // degrees over 0.5s gives 45 after 0.25s.
                mTransform.localEulerAngles =
                    Vector3.Lerp(mOriginalOrientation, mTargetOrientation, mT / Duration);
            }
        }
    }
}
