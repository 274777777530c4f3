/*
 * Drives a sidestep across one animator state. On entry it reads the step angle and offset from
 * animator parameters, derives a corrected turn and a target local position, and hands the final
 * facing and position to every SideStepFinishedBehaviour on the animator. Each update turns the
 * object by a share of the corrected angle, moves it toward the target in proportion to state
 * progress, and rewrites the local X and Z sidestep parameters from the offset as seen from the
 * current facing. With PlayThrough 2, successive entries alternate, and the second one first
 * restores the facing the first ended on.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld.Animations.Parameters;
using UnityEngine;
using Logger = RENSAREN.Core.Compatibility.Logging.Logger;

namespace RENSAREN.UnityCommons.CharacterControls
{
    [UsedImplicitly]
    public class SideStepBehaviour : StateMachineBehaviour
    {
        private const float ANGLE_MAX = 90f;
        private const float ANGLE_MIN = 15f;

        public float Duration = 0.1f;
        public bool Invert;
        public bool OverrideDuration;

        /// <summary>
        /// Step angle in degrees after Invert; also the full turn handed to
        /// SideStepFinishedBehaviour.
        /// </summary>
        private float mAngle;
        /// <summary>
        /// mAngle plus the range offset chosen on entry; this is the turn applied during updates.
        /// </summary>
        private float mCorrectedAngle;
        private Vector3 mInitialPosition;
        private Vector3 mInitialViewDirection;
        private Vector3 mTargetPosition;
        private Vector3 mOffset;
        private float mOffsetMagnitude;
        private Vector3 mOffsetNormalized;
        /// <summary>
        /// Set by an entry with PlayThrough 2 and consumed by the following entry.
        /// </summary>
        private bool mSecondRun;

        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            Transform t = animator.gameObject.transform;

            // NOTE: Workaround to prevent UnityBug: Beim zweiten SideStep wird RootMotion falsch angewand
            if (mSecondRun)
            {
                // Uses the previous entry's mAngle and starting direction, which is the same
                // facing it gave SideStepFinishedBehaviour.Forward.
                t.forward = Quaternion.AngleAxis(mAngle, Vector3.up) * mInitialViewDirection;
            }
            
            // The flag toggles, so only every other entry restores: the first entry with
            // PlayThrough 2 sets it, and the next clears it.
            if (mSecondRun)
                mSecondRun = false;
            else if (animator.GetInteger(AnimatorParameters.PlayThrough.Name) == 2)
                mSecondRun = true;

            mInitialViewDirection = t.forward;
            mInitialPosition = t.localPosition;
            
            mAngle = animator.GetFloat(AnimatorParameters.SideStepAngle.Name);
            var side = new Vector3(animator.GetFloat(AnimatorParameters.SideStepDirectionX.Name), 0f, animator.GetFloat(AnimatorParameters.SideStepDirectionZ.Name));

            float addAngle = 0f;
            // Invert mirrors both the angle and the offset.
            if (Invert)
            {
                mAngle = -mAngle;
                side = -side;
            }

            // Ranges: -90 to -15 adds 60, below -90 adds 135, 15 to 90 adds -60, above 90 adds
            // -135, and between them adds 0; exactly ±15 falls in the outer ranges. Example: 45
            // gives a corrected turn of -15, and -120 gives 15.
            if (mAngle <= -ANGLE_MIN && mAngle >= -ANGLE_MAX)
            {
                addAngle = 60f;
            }
            else if (mAngle < -ANGLE_MAX)
            {
                addAngle = 135f;
            }
            else if (mAngle >= ANGLE_MIN && mAngle <= ANGLE_MAX)
            {
                addAngle = -60f;
            }
            else if (mAngle > ANGLE_MAX)
            {
                addAngle = -135f;
            }
            else if (mAngle <= ANGLE_MIN && mAngle >= -ANGLE_MIN)
            {
                if (side == Vector3.zero) // first dodge backward
                    addAngle = 0;
                else // second dodge backward
                    addAngle = 0;
            }
            else
            {
                // Every real angle matches a branch above, so only a NaN angle reaches this log.
                Logger.Default.Error(string.Format("{0} | {1}: unknown sidestep condition!", nameof(SideStepBehaviour), animator.name));
            }
           

            mCorrectedAngle = mAngle + addAngle;
            // The offset is applied in local-position space, matching the localPosition writes in
            // updates.
            mTargetPosition = mInitialPosition + side;


            foreach (var sideStepFinished in animator.GetBehaviours<SideStepFinishedBehaviour>())
            {
                // The finished state receives the full mAngle turn, not mCorrectedAngle.
                sideStepFinished.Forward = Quaternion.AngleAxis(mAngle, Vector3.up) * mInitialViewDirection;
                sideStepFinished.LocalPosition = mTargetPosition;
            }

            mOffset = mTargetPosition - mInitialPosition;
            mOffsetNormalized = mOffset.normalized;
            // Cached once per entry for CalculateLocalDirectionParameters, which runs every
            // update.
            mOffsetMagnitude = mOffset.magnitude;
        }

        /// <summary>
        /// Splits the fixed offset along the object's current right and forward axes. cos(angle -
        /// 90) equals sin(angle), the sideways part, and -cos(180 - angle) equals cos(angle), the
        /// forward part. Example: a 2-unit offset at 90 degrees to the right gives X 2 and Z 0; a
        /// 1-unit offset straight behind gives X 0 and Z -1.
        /// </summary>
        private void CalculateLocalDirectionParameters(Animator animator)
        {
            float angle = Vector3.Angle(animator.transform.forward, mOffset);
            Vector3 rightDirection = animator.transform.right;

            // A dot of 0 counts as right; offsets straight ahead or behind have no sideways part
            // anyway.
            bool isRight = Vector3.Dot(mOffsetNormalized, rightDirection) >= 0;

            const float diagonalAngle = 90f; // given by animation, aka. local direction is to the side 

            // The offset from an originally angle of `angle` in the `direction` to 90 degrees for that direction.
            float cos1 = Mathf.Cos((angle - diagonalAngle) * Mathf.Deg2Rad) * mOffsetMagnitude;

            // The offset from an originally angle of `angle` in the `forward` direction to 0 degrees for that direction.
            float cos2 = Mathf.Cos((180f - angle) * Mathf.Deg2Rad) * mOffsetMagnitude;

            animator.SetFloat(
                AnimatorParameters.SideStepDirectionXLocal.Name,
                isRight
                    ? cos1 // Translation to the right.
                    : -cos1); // Translation to the left

            animator.SetFloat(
                AnimatorParameters.SideStepDirectionZLocal.Name,
                -cos2); // Translation forward/back.
        }

        public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            Transform t = animator.transform;

            float normalizedTime = stateInfo.normalizedTime;
            // Example: Duration 0.1 and normalized time 0.05 give t2 0.5, and from 0.1 on t2 stays
            // 1. Without OverrideDuration, t2 is the raw normalized time, which passes 1 after the
            // first loop.
            float t2 = OverrideDuration
                ? Mathf.Min(normalizedTime / Duration, 1f)
                : normalizedTime;

            // With OverrideDuration t2 stops at 1, so the turn ends at the corrected angle; the
            // position lerp stops at the target.
            t.forward = Quaternion.AngleAxis(mCorrectedAngle * t2, Vector3.up) * mInitialViewDirection;
            // Vector3.Lerp clamps t2, so without OverrideDuration the position stops at the target
            // while the turn above keeps growing.
            t.localPosition = Vector3.Lerp(mInitialPosition, mTargetPosition, t2); // Needed if rootMotions are disabled
            
            // Runs after the turn, so the local parameters reflect this frame's facing.
            CalculateLocalDirectionParameters(animator);
        }
    }
}
