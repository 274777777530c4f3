/*
 * Converts each active TriggerScriptComponent in the loaded scenes into a TriggerScriptDefinition.
 * Each trigger script item in a component becomes a TriggerScriptItemDefinition. Activity groups
 * are converted by DefaultLevelFactory, and a script condition is converted through its own
 * CreateLogicDefinition.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization;
using UnityEngine;

namespace RENSAREN.UnityCommons.Gameplay.Levelrepresentation.Export
{
    public class TriggerScriptComponentExporter : ITriggerScriptComponentExporter
    {
        public TriggerScriptDefinition[] ExportTriggerScriptDefinitions()
        {
            var triggerscripts = GameObject.FindObjectsOfType<TriggerScriptComponent>();

            if (!triggerscripts.Any())
            {
                return new TriggerScriptDefinition[0];
            }

            // One definition per component, in the order the scene search returns them.
            var result = triggerscripts.Select(Export);

            return result.ToArray();
        }

        private static TriggerScriptDefinition Export(TriggerScriptComponent triggerScriptComponent)
        {
            // Items are read through the ITriggerScriptComponent interface rather than the class.
            ITriggerScriptComponent component = triggerScriptComponent;

            return new TriggerScriptDefinition
            {
				Items = ConvertTriggerScriptItems(component.Items)
            };
        }

        private static TriggerScriptItemDefinition[] ConvertTriggerScriptItems(IEnumerable<TriggerScriptItem> items)
        {
            // Cast throws InvalidCastException if any item does not implement ITriggerScriptItem.
            return items.Cast<ITriggerScriptItem>().Select(item 
                => new TriggerScriptItemDefinition
                {
                    Condition = item.Condition,
                    ScriptCondition = item.ScriptCondition != null ? item.ScriptCondition.CreateLogicDefinition() : null,

                    TriggeredBy = item.TriggeredBy,
                    Id = item.Id,
                    OneShotTrigger = item.IsOneShot,
                    Items = DefaultLevelFactory.ConvertTriggerActivityGroups(item.Items),
                    SuspendedOnStart = item.SuspendedOnStart,
                }).ToArray();
        }
    }
}
