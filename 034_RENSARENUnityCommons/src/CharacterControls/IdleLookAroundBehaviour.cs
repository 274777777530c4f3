/*
 * While an idle animator state runs, periodically picks a look-around animation by setting the
 * PlayIdleLookAt integer. A countdown drawn at random from Interval fires each check, and checks
 * are skipped when awareness, stance, aiming or a missing LookIkManager rule a look out. Otherwise
 * the case index steps through front, back, back-left and back-right, skipping any case whose peek
 * flags don't allow it, so successive triggers rotate through directions.
 */
using Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld.Animations.Parameters;
using RENSAREN.UnityCommons.Effects.Timelines;
using RENSAREN.UnityCommons.TechArt.FinalIKExtensions;
using UnityEngine;

namespace RENSAREN.UnityCommons.CharacterControls
{
    public class IdleLookAroundBehaviour : StateMachineBehaviour
    {
        [Dalvevio.Core.Compatibility.Annotations.ReSharper.UsedImplicitly]
        public MinMax Interval;
        private LookAtCases mCaseIndex;
        private float mPlayInTime;

        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            mPlayInTime = Interval.GetRandom();
            // The index resets only when PlayIdleLookAt reads -1 on entry; otherwise the rotation
            // continues from the last case played.
            if(animator.GetInteger(AnimatorParameters.PlayIdleLookAt.Name) == -1)
                mCaseIndex = 0;
        }

        public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            mPlayInTime -= Time.deltaTime;
            if (mPlayInTime <= 0.0f)
            {
                mPlayInTime = Interval.GetRandom();
                // The timer restarts before this check, so a skipped trigger waits a full new
                // interval without advancing the case.
                if (IgnoreConditionsFullfilled(animator))
                    return;
                // Index 0 steps to LookFront, and each unmet case falls through to the next in the
                // same tick; e.g. from 1, with CanPeekBack false, PeekInFront false and
                // CanPeekLeft true, it reaches 3 and sets value 3.
                mCaseIndex++;
                if (mCaseIndex == LookAtCases.LookFront)
                {
                    if (animator.GetBool(AnimatorParameters.PeekInFront.Name) &&
                        (animator.GetBool(AnimatorParameters.CanPeekLeft.Name) ||
                         animator.GetBool(AnimatorParameters.CanPeekRight.Name)))
                    {
                        animator.SetInteger(AnimatorParameters.PlayIdleLookAt.Name, 1);
                        return;
                    }

                    mCaseIndex++;
                }

                if (mCaseIndex == LookAtCases.LookBack)
                {
                    if (animator.GetBool(AnimatorParameters.CanPeekBack.Name))
                    {
                        animator.SetInteger(AnimatorParameters.PlayIdleLookAt.Name, 2);
                        return;
                    }

                    mCaseIndex++;
                }

                if (mCaseIndex == LookAtCases.LookBackLeft)
                {
                    if (!animator.GetBool(AnimatorParameters.PeekInFront.Name) &&
                        animator.GetBool(AnimatorParameters.CanPeekLeft.Name))
                    {
                        animator.SetInteger(AnimatorParameters.PlayIdleLookAt.Name, 3);
                        return;
                    }

                    mCaseIndex++;
                }

                if (mCaseIndex == LookAtCases.LookBackRight)
                {
                    if (!animator.GetBool(AnimatorParameters.PeekInFront.Name) &&
                        animator.GetBool(AnimatorParameters.CanPeekRight.Name))
                        animator.SetInteger(AnimatorParameters.PlayIdleLookAt.Name, 4);
                    // After the last case the index wraps to 0 whether or not back-right was
                    // played.
                    mCaseIndex = 0;
                }
            }
        }

        private static bool IgnoreConditionsFullfilled(Animator animator)
        {
            var awareness = animator.GetFloat(AnimatorParameters.Awareness.Name);
            // Awareness outside the open range 0.9 to 1.1, stance below 0.5 or aiming above 0.1
            // each block a look.
            if (awareness <= 0.9f || awareness >= 1.1f)
                return true;
            if (animator.GetFloat(AnimatorParameters.Stance.Name) < 0.5f)
                return true;
            if (animator.gameObject.GetComponentInChildren<LookIkManager>() == null)
                return true;
            return animator.GetFloat(AnimatorParameters.Aiming.Name) > 0.1f;
        }

        private enum LookAtCases
        {
            LookFront = 1,
            LookBack = 2,
            LookBackLeft = 3,
            LookBackRight = 4
        }
    }
}
