/*
 * On enable, runs EnableUseGravity on the component of that type on TargetGameObject, doing
 * nothing when the object or component is missing.
 */
using RENSAREN.Core.Compatibility.Coverage;
using UnityEngine;

namespace RENSAREN.UnityCommons.LevelDesignScripts
{
    [IgnoreForCoverage]
    public class TriggerEnableUseGravityForRigidbodyInTriggerOnEnable : MonoBehaviour
    {
        public GameObject TargetGameObject;

        void OnEnable()
        {
            if (TargetGameObject != null)
            {
                var enableComp = TargetGameObject.GetComponent<EnableUseGravityForRigidbodyInTrigger>();
                if(enableComp != null)
                    enableComp.EnableUseGravity();
            }
        }
    }
}
