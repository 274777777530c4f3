/*
 * Static registry built once, in the static constructor. It scans every type of every assembly
 * loaded in the current domain and keeps the non-abstract, non-generic types assignable to
 * AnEditorEndMissionCondition. Assemblies loaded after that first use are not scanned.
 * AvailableConditions returns that same list instance each time.
 */
using System;
using System.Collections.Generic;

namespace RENSAREN.UnityCommons.Gameplay.MissionEnd
{

    public static class EditorEndMissionConditionRepository
    {
        private static readonly List<Type> sAvailableConditions;

        public static List<Type> AvailableConditions => sAvailableConditions;

        static EditorEndMissionConditionRepository()
        {
            sAvailableConditions = new List<Type>();

            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                foreach (var t in assembly.GetTypes())
                {
                    if (typeof(AnEditorEndMissionCondition).IsAssignableFrom(t))
                    {
                        if (t.IsAbstract || t.IsGenericType)
                            continue;
                        sAvailableConditions.Add(t);
                    }
                }
            }
        }
    }
}
