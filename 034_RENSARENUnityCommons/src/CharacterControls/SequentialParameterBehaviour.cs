/*
 * Steps through Entries in order while its state is active, setting one entry's integer parameter
 * after a random wait if that entry's bool conditions hold. OnStateEnter picks the starting index
 * and arms the sequence. OnStateUpdate counts down the shared timer and tests the current entry.
 * The entry either applies its Change and disarms until the next state entry, or waits its
 * SkipWaitTime before the next entry is tried. Updates are frozen while Awareness, Stance or
 * Crouched fall outside their allowed values.
 */
using System.Collections.Generic;
using RENSAREN.UnityCommons.Effects.Timelines;
using UnityEngine;

namespace RENSAREN.UnityCommons.CharacterControls
{
    public class SequentialParameterBehaviour : StateMachineBehaviour
    {
        [System.Serializable]
        public class Condition
        {
            public bool BoolValue;
            public string ParameterName;
        }

        [System.Serializable]
        public class Change
        {
            public int IntValue;
            public string ParameterName;
        }

        [System.Serializable]
        public class Entry
        {
            public List<Condition> Conditions = new List<Condition>();
            public Change Change;
            public string Identifier;
            public MinMax SkipWaitTime;
            public MinMax WaitTime;
        }

        [System.Serializable]
        public class IntCondition
        {
            public int IntValue;
            public string ParameterName;
        }
        
        /// <summary>
        /// These three names are read with GetFloat by IgnoreConditionsFullfilled to decide whether
        /// an update is skipped.
        /// </summary>
        private const string AWARENESS_NAME = "Awareness";

        /// <summary>
        /// Stance
        /// </summary>
        private const string STANCE_NAME = "Stance";

        /// <summary>
        /// Players should not see this animation when crouched
        /// </summary>
        private const string CROUCH_NAME = "Crouched";
        
        public bool ChooseRandomStartingPoint;
        public List<Entry> Entries = new List<Entry>();
        public IntCondition ResetCondition = new IntCondition();
        /// <summary>
        /// Index of the entry checked next; it advances after every check and wraps to 0.
        /// </summary>
        private int mCurrentIndex;
        /// <summary>
        /// Cleared once a Change has been applied, so at most one change happens per entry into the
        /// state.
        /// </summary>
        private bool mStarted;
        /// <summary>
        /// Seconds left before the current entry is checked; Mathf.Max keeps negative wait ranges
        /// at 0.
        /// </summary>
        private float mTimeUntilParameterSet;

        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            if(ChooseRandomStartingPoint)
                mCurrentIndex = Random.Range(0, Entries.Count);
                
            // A matching reset value restarts at entry 0 with a fresh WaitTime, overriding the
            // random start, and Entries must then be non-empty. Otherwise the timer keeps its
            // value from the previous run.
            if (animator.GetInteger(ResetCondition.ParameterName) == ResetCondition.IntValue)
            {
                mCurrentIndex = 0;
                mTimeUntilParameterSet = Mathf.Max(0, Random.Range(Entries[mCurrentIndex].WaitTime.Min, Entries[mCurrentIndex].WaitTime.Max));
            }
            mStarted = true;
        }

        public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            // While an ignore condition holds, the timer is frozen rather than counted down.
            bool condionNotFullfilled = IgnoreConditionsFullfilled(animator);

            if (condionNotFullfilled)
                return;
            
            if (!mStarted)
                return;

            mTimeUntilParameterSet -= Time.deltaTime;
            if (mTimeUntilParameterSet > 0)
                return;

            // An entry passes only if every listed bool equals its BoolValue; an entry with no
            // conditions always passes.
            var conditionFullfilled = true;
            foreach (var condition in Entries[mCurrentIndex].Conditions)
                if (animator.GetBool(condition.ParameterName) != condition.BoolValue)
                {
                    conditionFullfilled = false;
                    break;
                }

            if (conditionFullfilled)
            {
                // The new WaitTime only matters after the state is entered again, because mStarted
                // is cleared just below.
                animator.SetInteger(Entries[mCurrentIndex].Change.ParameterName, Entries[mCurrentIndex].Change.IntValue);
                mTimeUntilParameterSet = Mathf.Max(0, Random.Range(Entries[mCurrentIndex].WaitTime.Min, Entries[mCurrentIndex].WaitTime.Max));
                mStarted = false;
            }
            else
            {
                // A failed entry costs its SkipWaitTime, and then the next entry is tried.
                mTimeUntilParameterSet = Mathf.Max(0, Random.Range(Entries[mCurrentIndex].SkipWaitTime.Min, Entries[mCurrentIndex].SkipWaitTime.Max));
            }

            // Example: with 3 entries, index 2 becomes 3 and wraps to 0.
            mCurrentIndex++;
            if (mCurrentIndex >= Entries.Count)
                mCurrentIndex = 0;
        }

        /// <summary>
        /// Returns true when the update should be skipped: Awareness outside the open range 0.9 to
        /// 1.1, Stance below 0.1, or Crouched above 0.1. Awareness 1.0, Stance 1 and Crouched 0 let
        /// the update run; Awareness 0.9 stops it.
        /// </summary>
        private bool IgnoreConditionsFullfilled(Animator animator)
        {
            bool result =  false;
            
            var awareness = animator.GetFloat(AWARENESS_NAME);
            if (awareness <= 0.9f || awareness >= 1.1f)
            {
                result = true;
            }

            var stance = animator.GetFloat(STANCE_NAME);
            if (stance < 0.1f)
                result = true;
            
            var crouch = animator.GetFloat(CROUCH_NAME);   
            if (crouch > 0.1f)
                result = true;

            return result;
        }
    }
}
