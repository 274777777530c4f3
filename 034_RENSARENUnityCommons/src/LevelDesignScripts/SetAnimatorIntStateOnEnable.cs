/*
 * On enable, writes StateValue to the integer parameter StateName on every listed Animator, then
 * optionally deactivates its own object.
 */
using RENSAREN.Core.Compatibility.Coverage;
using RENSAREN.UnityCommons.Animation.Parameters;
using Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld.Animations.Parameters;
using UnityEngine;

namespace RENSAREN.UnityCommons.LevelDesignScripts
{
    [IgnoreForCoverage]
    public class SetAnimatorIntStateOnEnable : MonoBehaviour
    {
        public Animator[] Animators;
        public bool DeactivateGameobjectAfterwards;

        /// <summary>
        /// Passes the int animator parameter type to the field attribute on StateName.
        /// </summary>
        [AnimatorParameterField(new[]
        {
            typeof(AnimatorParameterInt)
        })]

        public string StateName;
        public int StateValue;

        void OnEnable()
        {
            foreach (var animator in Animators)
            {
                animator.SetInteger(StateName, StateValue);
            }
            
            // Deactivating means each later activation of the object writes the value again.
            if(DeactivateGameobjectAfterwards)
                gameObject.SetActive(false);
        }
    }
}
