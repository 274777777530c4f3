/*
 * On trigger entry it logs the collider's name. A collider on the "Pickable" layer activates
 * TriggerTarget and deactivates this GameObject, so it fires only once until reactivated.
 */
using RENSAREN.Core.Compatibility.Coverage;
using UnityEngine;

namespace RENSAREN.UnityCommons.Effects {
    [IgnoreForCoverage]
    public class VisualLevelTrigger : MonoBehaviour {
        public GameObject TriggerTarget;
   
        void OnTriggerEnter(Collider other) {
            Debug.Log("Collider: " + other.name);
            if (other.gameObject.layer == LayerMask.NameToLayer("Pickable")) {
                TriggerTarget.SetActive(true);
                gameObject.SetActive(false);
            }
        }
    }
}
