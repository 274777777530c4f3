/*
 * On enable, fires the trigger StateName on every listed Animator, then optionally deactivates its
 * own object so that the next activation fires it again.
 */
using RENSAREN.Core.Compatibility.Coverage;
using UnityEngine;

namespace RENSAREN.UnityCommons.LevelDesignScripts
{
    [IgnoreForCoverage]
    public class SetAnimatorTriggerStateOnEnable : MonoBehaviour
    {
        public Animator[] Animators;
        public bool DeactivateGameobjectAfterwards;
        public string StateName;

        void OnEnable()
        {
            foreach (var animator in Animators)
            {
                animator.SetTrigger(StateName);
            }

            if (DeactivateGameobjectAfterwards)
                gameObject.SetActive(false);
        }
    }
}
