/*
 * Pulses an Animator integer parameter in a loop. After a random wait it sets a random value,
 * holds it 0.25 seconds, then sets it back to 0.
 */
using System.Collections;
using RENSAREN.Core.Compatibility.Coverage;
using UnityEngine;

namespace RENSAREN.UnityCommons.LevelDesignScripts
{
    [IgnoreForCoverage]
    public class SetRandomIntAnimatorParameter : MonoBehaviour
    {
        public int MaxValue;
        public float MaxWait;
        public int MinValue;
        public float MinWait;
        public string ParameterName;
        public Animator TargetAnimator;

        void OnEnable()
        {
            // Falls back to an Animator on this object. If none is found, an error is logged and
            // the component disables itself before the loop starts.
            if (TargetAnimator == null)
            {
                TargetAnimator = GetComponent<Animator>();
            }

            if (TargetAnimator == null)
            {
                Debug.LogError("Animator property not set and no Animator component found on " + gameObject.name, gameObject);
                enabled = false;
                return;
            }
            StartCoroutine(Execute());
        }

        IEnumerator Execute()
        {
            while (true)
            {
                var waitTime = Random.Range(MinWait, MaxWait);
                yield return new WaitForSeconds(waitTime);

                // The int overload excludes MaxValue, so MinValue 1 and MaxValue 4 give 1, 2 or 3.
                // MinValue 0 can pick 0, which matches the reset value.
                var rndValue = Random.Range(MinValue, MaxValue);
                TargetAnimator.SetInteger(ParameterName, rndValue);

                yield return new WaitForSeconds(0.25f);
                TargetAnimator.SetInteger(ParameterName, 0);
            }
        }
    }
}
