/*
 * Switches on every behaviour in Behaviours when this component is enabled, and again whenever
 * TriggerEnable is called.
 */
using RENSAREN.Core.Compatibility.Coverage;
using UnityEngine;

namespace RENSAREN.UnityCommons.LevelDesignScripts
{
    [IgnoreForCoverage]
    public class EnableComponentOnEnable : MonoBehaviour
    {
        public MonoBehaviour[] Behaviours;

        void OnEnable()
        {
            TriggerEnable();
        }

        public void TriggerEnable()
        {
            for (int i = 0; i < Behaviours.Length; i++)
            {
                Behaviours[i].enabled = true;
            }
        }
    }
}
