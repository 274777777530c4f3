/*
 * Logs this GameObject's name when it is enabled or disabled, and passes itself as the log
 * context.
 */
using RENSAREN.Core.Compatibility.Coverage;
using UnityEngine;

namespace RENSAREN.UnityCommons
{
    [IgnoreForCoverage]
    public class LogGameObjectEnableDisable : MonoBehaviour
    {
        private void OnEnable()
        {
            Debug.Log($"Enabling {name}", this);
        }

        private void OnDisable()
        {
            Debug.Log($"Disabling {name}", this);
        }
    }
}
