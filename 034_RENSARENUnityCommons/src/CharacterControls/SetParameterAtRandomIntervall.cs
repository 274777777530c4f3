/*
 * While the state is active, repeatedly writes ParameterValue into the integer parameter
 * ParameterName, waiting a fresh random Interval value before each write.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using RENSAREN.UnityCommons.Effects.Timelines;
using UnityEngine;

namespace RENSAREN.UnityCommons.CharacterControls
{
    public class SetParameterAtRandomIntervall : StateMachineBehaviour
    {
        [UsedImplicitly] public MinMax Interval;
        private float mTimeUntil;
        [UsedImplicitly] public string ParameterName;
        [UsedImplicitly] public int ParameterValue;

        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            // Each entry into the state starts a new countdown.
            mTimeUntil = Interval.GetRandom();
        }

        public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            mTimeUntil -= Time.deltaTime;

            // The timer is reset rather than carried over, so there is at most one write per
            // frame, however far below zero it fell.
            if (mTimeUntil <= 0)
            {
                animator.SetInteger(ParameterName, ParameterValue);
                mTimeUntil = Interval.GetRandom();
            }
        }
    }
}
