/*
 * Trigger component carrying an activity id and a delta. The instance method adds another
 * TickTriggerComponent to its own GameObject through the static helper, which returns the added
 * component.
 */
using System;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using RENSAREN.Core.Compatibility.Coverage;
using RENSAREN.UnityCommons.Gameplay.Levelrepresentation.Export;
using UnityEngine;

namespace RENSAREN.UnityCommons.Gameplay.MissionEnd

{

    [System.Serializable]
    [IgnoreForCoverage]
    public class TickTriggerComponent : AIdentifieableTriggerMonoBehaviour
    {
        [SerializeField] public int ActivityId;
        [SerializeField] public int Delta;

        public void CreateTickTriggerComponent()
        {
            CreateTickTriggerComponent(gameObject);
        }

        public static TickTriggerComponent CreateTickTriggerComponent(GameObject gameObject)
        {
            return gameObject.AddComponent<TickTriggerComponent>();
        }
    }

}
