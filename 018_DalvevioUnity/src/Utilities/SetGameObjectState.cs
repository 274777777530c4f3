/*
 * Exposes activation and deactivation of its own GameObject as public methods; deactivating also
 * writes a log message.
 */
using RENSAREN.Core.Compatibility.Coverage;
using UnityEngine;

namespace Dalvevio.Unity.Utilities
{
    [IgnoreForCoverage]
    public class SetGameObjectState : MonoBehaviour
    {
        public void Activate()
        {
            gameObject.SetActive(true);
        }

        public void Deactivate()
        {
            Debug.Log("deactivate", this);
            // Once inactive, this object's components stop receiving Update, but Activate can
            // still be called from elsewhere.
            gameObject.SetActive(false);
        }
    }
}
