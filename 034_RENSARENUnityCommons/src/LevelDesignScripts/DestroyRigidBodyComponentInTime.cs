/*
 * Adds up frame time until it reaches Timer, then destroys Rigidbody components, either on this
 * object only or on it and all descendants, and disables itself.
 */
using RENSAREN.Core.Compatibility.Coverage;
using UnityEngine;

namespace RENSAREN.UnityCommons.LevelDesignScripts
{
    [IgnoreForCoverage]
    public class DestroyRigidBodyComponentInTime : MonoBehaviour
    {
        public bool ApplyToAllChildren;
        float mTimeAccum;
        public float Timer;

        void Update()
        {
            mTimeAccum += Time.deltaTime;
            if (mTimeAccum >= Timer)
            {
                if (ApplyToAllChildren)
                {
                    // GetComponentsInChildren includes this object's own Rigidbody as well as the
                    // descendants' bodies.
                    foreach (var rigidbody in transform.GetComponentsInChildren<Rigidbody>())
                    {
                        Destroy(rigidbody);
                    }
                }
                else
                {
                    var rb = GetComponent<Rigidbody>();
                    if (rb != null)
                        Destroy(rb);
                }
                // Disabling stops Update. mTimeAccum is not reset, so if the component is enabled
                // again it fires on the next frame.
                enabled = false;
            }
        }
    }
}
