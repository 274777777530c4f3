/*
 * Defers restoring an instance's runtime components until the components to create are known.
 * Loading first registers the saved component array for an instance, and ResolveRuntimeComponents
 * later pairs it with the freshly created components. Saved entries are grouped by the type named
 * in their "__type__" field, and new components by their runtime type. Within each type, the n-th
 * new component is restored from the n-th saved entry, or with no saved data once the saved
 * entries run out. The instance's RuntimeComponents list is cleared and refilled with the restored
 * results, and each registration is used by one resolve only.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using RENSAREN.Client.Savegames.Loading;
using RENSAREN.Core.Compatibility.Components;
using RENSAREN.Core.Compatibility.Logging;

namespace RENSAREN.Client.Savegames.Encoders
{
    public class RuntimeComponentsResolver<T> where T : IComponent, IRuntimeComponentsProvider
    {
        /// <summary>
        /// Keyed by instance; registering the same instance twice before it is resolved makes
        /// Dictionary.Add throw.
        /// </summary>
        private readonly Dictionary<T, LoadedArray> mInstanceRuntimeComponentLookup = new Dictionary<T, LoadedArray>();
        /// <summary>
        /// Shared read-only fallback for types with no saved entries, so ElementAtOrDefault yields
        /// null for every index.
        /// </summary>
        private static readonly List<LoadedObject> sEmptyList = new List<LoadedObject>();

        public void AddReferencesToResolve(T instance, LoadedArray componentsArray)
        {
            mInstanceRuntimeComponentLookup.Add(instance, componentsArray);
        }

        public void ResolveRuntimeComponents(IEnumerable<IInstantiableComponent> componentsToCreate, Entity entity, T instance, ISavegameResolveUtilities utilities)
        {

            LoadedArray componentsArray;

            // Instances that were never registered keep their current RuntimeComponents untouched.
            if (!mInstanceRuntimeComponentLookup.TryGetValue(instance, out componentsArray))
            {
                return;
            }

            // Removing the entry first means a second resolve for the same instance returns early.
            mInstanceRuntimeComponentLookup.Remove(instance);

            // GroupBy keeps the order of componentsToCreate within each type, and that order
            // decides which saved entry each component is paired with.
            var runtimeComponentsByType = componentsToCreate.GroupBy(c => c.GetType()).ToDictionary(g => g.Key, g => g.ToArray());
            var loadedRuntimeComponentsByType = new Dictionary<Type, List<LoadedObject>>();

            foreach (var runtimeComponentValue in componentsArray)
            {
                LoadedObject runtimeComponent;

                // Entries the utilities can't turn into an object are skipped without a log
                // message.
                if (!utilities.TryGetComponentWithoutTemplate(runtimeComponentValue, out runtimeComponent))
                {
                    continue;
                }

                string components__TypeString;

                if (!runtimeComponent.TryGet("__type__", out components__TypeString))
                {
                    Logger.Default.Error(string.Format("{0}.{1}({2}, {3}): Couldn't find {4} in {5}", "StateComponentDeltaEncoder", "ResolveRuntimeComponents", entity, instance.GetType().Name, "__type__", runtimeComponent));
                    continue;
                }

                Type components__Type;

                if (!utilities.TryGetType(components__TypeString, out components__Type))
                {
                    Logger.Default.Error(string.Format("{0}.{1}({2}, {3}): Couldn't resolve type {4}", "StateComponentDeltaEncoder", "ResolveRuntimeComponents", entity, instance.GetType().Name, components__TypeString));
                    continue;
                }

                List<LoadedObject> runtimeComponents;

                if (!loadedRuntimeComponentsByType.TryGetValue(components__Type, out runtimeComponents))
                {
                    runtimeComponents = new List<LoadedObject>();
                    loadedRuntimeComponentsByType[components__Type] = runtimeComponents;
                }

                runtimeComponents.Add(runtimeComponent);
            }

            instance.RuntimeComponents.Clear();

            // Only types in componentsToCreate are restored; saved entries of any other type are
            // dropped. Example: two new components of type X and one saved X entry give the first
            // component that entry and the second null.
            foreach (var m in runtimeComponentsByType)
            {
                var runtimeComponentType = m.Key;
                var runtimeComponents = m.Value;
                List<LoadedObject> loadedRuntimeComponents;

                if (!loadedRuntimeComponentsByType.TryGetValue(runtimeComponentType, out loadedRuntimeComponents))
                {
                    loadedRuntimeComponents = sEmptyList;
                }

                for (int i = 0; i < runtimeComponents.Length; i++)
                {
                    var component = runtimeComponents[i];
                    // ElementAtOrDefault returns null past the end of the saved list, so extra
                    // components are restored without saved data.
                    var loadedComponents = loadedRuntimeComponents.ElementAtOrDefault(i);

                    instance.RuntimeComponents.Add(utilities.RestoreComponentWithoutTemplate(entity, loadedComponents, component));
                }
            }
        }
    }
}
