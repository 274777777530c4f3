/*
 * On first access, collects each concrete, non-generic type in the loaded assemblies that derives
 * from AnEditorTriggerScriptItemCondition.
 */
using System;
using System.Collections.Generic;

namespace RENSAREN.UnityCommons.Gameplay.TriggerScriptItemConditions
{
    public static class EditorTriggerScriptItemConditionRepository
    {
        public static List<Type> AvailableConditions { get; private set; }

        static EditorTriggerScriptItemConditionRepository()
        {
            AvailableConditions = new List<Type>();

            Type requestedType = typeof(AnEditorTriggerScriptItemCondition);

            // Only assemblies already loaded when the static constructor runs are scanned;
            // assemblies loaded later are not picked up.
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                foreach (var type in assembly.GetTypes())
                {
                    if (requestedType.IsAssignableFrom(type) && !type.IsAbstract && !type.IsGenericType)
                    {
                        AvailableConditions.Add(type);
                    }
                }
            }
        }
    }
}
