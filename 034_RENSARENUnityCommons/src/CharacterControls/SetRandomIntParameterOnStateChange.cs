/*
 * On ApplyChange, writes into ParameterName a random integer from MinValue up to MaxValue,
 * inclusive only when IncludeMaxValue is set.
 */
using UnityEngine;

namespace RENSAREN.UnityCommons.CharacterControls
{
    public class SetRandomIntParameterOnStateChange : AnApplyOnStateBehaviour
    {
        public string ParameterName;
        public int MinValue;
        public int MaxValue;
        public bool IncludeMaxValue;
        
        protected override void ApplyChange(Animator animator)
        {
            // Integer Random.Range excludes its upper bound: min 1 and max 3 give 1 or 2, or 1 to
            // 3 with IncludeMaxValue.
            int value = UnityEngine.Random.Range(MinValue, MaxValue + (IncludeMaxValue ? 1 : 0));
            
            animator.SetInteger(ParameterName, value);
        }
    }
}
