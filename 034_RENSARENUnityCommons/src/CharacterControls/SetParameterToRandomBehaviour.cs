/*
 * Whenever its random wait elapses in an active state, collects the entries whose bool conditions
 * all hold and sets the integer parameter of one of them, chosen by Weight. A new wait is drawn
 * after every attempt, whether or not an entry qualified.
 */
using System.Collections.Generic;
using RENSAREN.UnityCommons.Effects.Timelines;
using UnityEngine;

namespace RENSAREN.UnityCommons.CharacterControls
{
    public class SetParameterToRandomBehaviour : StateMachineBehaviour
    {
        [System.Serializable]
        public class Condition
        {
            public bool BoolValue;
            public string ParameterName;
        }

        [System.Serializable]
        public class ParameterChange
        {
            public int IntValue;
            public string ParameterName;
        }

        [System.Serializable]
        public class Entry
        {
            public List<Condition> Conditions = new List<Condition>();
            public ParameterChange Change;
            public string Identifier;
            public float Weight = 1;
        }
        
        public List<Entry> Entries = new List<Entry>();
        public MinMax WaitTime;
        private float mTimeUntilParameterSet;

        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            // The float Random.Range includes both bounds.
            mTimeUntilParameterSet = UnityEngine.Random.Range(WaitTime.Min, WaitTime.Max);
        }

        public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            mTimeUntilParameterSet -= Time.deltaTime;
            if (mTimeUntilParameterSet > 0)
                return;

            // A new candidate list is built on every attempt, so conditions are checked against
            // the current parameter values.
            var data = new List<Entry>();
            foreach (var entry in Entries)
            {
                var conditionFullfilled = true;
                foreach (var condition in entry.Conditions)
                    if (animator.GetBool(condition.ParameterName) != condition.BoolValue)
                    {
                        conditionFullfilled = false;
                        break;
                    }
            
                if(conditionFullfilled)
                    data.Add(entry);
            }

            // If no entry qualifies, nothing is set this round.
            if (data.Count > 0)
            {
                float sum = 0;
                foreach (var entry in data)
                    sum += entry.Weight;

                // Because sum is a float, this uses the float overload, which can return sum
                // itself.
                float rand = UnityEngine.Random.Range(0, sum);

                float current = 0;
                foreach (var entry in data)
                {
                    current += entry.Weight;
                    // Walks the cumulative weights until they reach rand. Example: weights 1 and 3
                    // give sum 4, and rand 2.5 skips the first (1) and picks the second (4). With
                    // rand 0, the first entry is picked.
                    if (current >= rand)
                    {
                        animator.SetInteger(entry.Change.ParameterName, entry.Change.IntValue);
                        break;
                    }
                }
            }

            // Redrawn after every attempt; a failed round waits a full interval again.
            mTimeUntilParameterSet = UnityEngine.Random.Range(WaitTime.Min, WaitTime.Max);
        }
    }
}
