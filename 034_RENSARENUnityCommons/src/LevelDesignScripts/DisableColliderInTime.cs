/*
 * Adds up frame time and, once Timer seconds have passed, disables this object's Collider or every
 * Collider under it, then turns itself off. mTimeAccum is never reset, so enabling it again acts
 * on the next Update.
 */
using RENSAREN.Core.Compatibility.Coverage;
using UnityEngine;

namespace RENSAREN.UnityCommons.LevelDesignScripts
{
    [IgnoreForCoverage]
    public class DisableColliderInTime : MonoBehaviour
    {
        public bool ApplyToAllChildren;
        float mTimeAccum;
        public float Timer;

        // Update is called once per frame
        void Update()
        {
            mTimeAccum += Time.deltaTime;

            if (mTimeAccum >= Timer)
            {
                if (ApplyToAllChildren)
                {
                    foreach (var collider in transform.GetComponentsInChildren<Collider>())
                    {
                        collider.enabled = false;
                    }
                }
                else
                {
                    var collider = GetComponent<Collider>();
                    if (collider != null)
                    {
                        collider.enabled = false;
                    }
                }

                enabled = false;
            }
        }
    }
}
