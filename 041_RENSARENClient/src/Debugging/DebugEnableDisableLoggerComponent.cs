/*
 * Logs this GameObject's name to the Unity console whenever the component is enabled or disabled,
 * passing itself as the log context object.
 */
using RENSAREN.Core.Compatibility.Coverage;
using UnityEngine;

namespace RENSAREN.Client.Debugging
{
    [IgnoreForCoverage]
    public class DebugEnableDisableLoggerComponent : MonoBehaviour
    {
        void OnEnable()
        {
            Debug.Log($"{name} enabled", this);
        }

        void OnDisable()
        {
            Debug.Log($"{name} disable", this);
        }
    }
}
