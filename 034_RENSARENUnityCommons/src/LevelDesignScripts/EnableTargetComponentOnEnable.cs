/*
 * On enable, sets each listed Behaviour's enabled flag to its paired State, so one list can switch
 * some components on and others off.
 */
using RENSAREN.Core.Compatibility.Coverage;
using UnityEngine;

namespace RENSAREN.UnityCommons.LevelDesignScripts
{
    [IgnoreForCoverage]
    public class EnableTargetComponentOnEnable : MonoBehaviour
    {
        public ComponentTarget[] ComponentTargets;

        void OnEnable()
        {
            foreach (var target in ComponentTargets)
            {
                target.Component.enabled = target.State;
            }
        }

        [System.Serializable]
        public class ComponentTarget
        {
            public Behaviour Component;
            /// <summary>
            /// Defaults to true, so new entries enable their component.
            /// </summary>
            public bool State = true;
        }
    }
}
