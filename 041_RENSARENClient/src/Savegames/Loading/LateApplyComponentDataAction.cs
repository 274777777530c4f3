/*
 * Matches component data that was loaded without a template to components already on their
 * entities, copies the properties and deactivation flag onto them, and logs whatever stays
 * unmatched. Each entry names its component type in __type__. Types with a component id getter are
 * matched by comparing the saved __componentid__. Other types are matched in order, using a
 * per-entity, per-type count held in the dictionary passed to the constructor. Passes repeat, with
 * the loader's late actions run after each one; matched entries are removed from the template-less
 * dictionary, and whatever is left is reported after the loop.
 */
namespace RENSAREN.Client.Savegames.Loading
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
    using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
    using Dalvevio.RENSAREN.ServerClientCommons.Savegames;
    using Core.Compatibility.Components;
    using Core.Compatibility.Logging;
    using Core.Compatibility.Utilities;

    public class LateApplyComponentDataAction : ILoadGameAction
    {
        private readonly ISavegameLoaderFunctions mLoaderFunctions;
        /// <summary>
        /// Entries are removed by key as they are matched, so after the loop only unmatched data
        /// remains here for the final report.
        /// </summary>
        private readonly Dictionary<int, SavegameLoaderFunctions.ComponentWithoutTemplateInformation> mComponentsWithoutTemplates;
        /// <summary>
        /// Per entity id and component type, how many components of that type have already received
        /// saved data; that count is the index of the next component to fill.
        /// </summary>
        private readonly Dictionary<int, Dictionary<Type, int>> mAlreadyProcessedComponents;

        public LateApplyComponentDataAction(ISavegameLoaderFunctions loaderFunctions, Dictionary<int, SavegameLoaderFunctions.ComponentWithoutTemplateInformation> componentsWithoutTemplates, Dictionary<int, Dictionary<Type, int>> alreadyProcessedComponents)
        {
            mLoaderFunctions = loaderFunctions;
            mComponentsWithoutTemplates = componentsWithoutTemplates;
            mAlreadyProcessedComponents = alreadyProcessedComponents;
        }

        public void Apply(IGameworldInstance gameworldInstance)
        {
            int applied;
            do
            {
                applied = 0;
                // ToArray takes a snapshot, so removals made during the pass don't disturb the
                // enumeration.
                foreach (var entry in mLoaderFunctions.ComponentsWithoutTemplates.ToArray())
                {
                    Entity entity = entry.Value.TargetEntity;
                    LoadedObject loadedObject = entry.Value.LoadedObject;

                    string componentTypeName;
                    if (!loadedObject.TryGet("__type__", out componentTypeName))
                    {
                        Logger.Default.Error($"{nameof(LateApplyComponentDataAction)}.{nameof(Apply)}: Entity {entity}: Entry doesn't have a field {"__type__"}");
                        continue;
                    }

                    Type targetType = mLoaderFunctions.LookupComponentType(componentTypeName);

                    var typeInformation = SavegameTypeInformation.Get(targetType);

                    // The comparison is on the exact runtime type, so components of derived types
                    // are not candidates.
                    IComponent[] componentsToApplyTo = entity.Components.Where(c => c.GetType() == targetType).ToArray();

                    if (typeInformation.ComponentIdGetter != null)
                    {
                        LoadedValue componentIdData;
                        if (!loadedObject.TryGet("__componentid__", out componentIdData))
                        {
                            Logger.Default.Error($"{nameof(LateApplyComponentDataAction)}.{nameof(Apply)}: entity: {entry.Key}: Missing '{"__componentid__"}' for component {loadedObject}");
                            continue;
                        }
                        // The raw value is converted to the id type first so that Equals below
                        // compares values of the same type.
                        var componentId = GetComponentIdValue(componentIdData, typeInformation.ComponentIdType);
                        foreach (IComponent c in componentsToApplyTo)
                        {
                            var cId = typeInformation.ComponentIdGetter(c);
                            if (componentId.Equals(cId))
                            {
                                mLoaderFunctions.ApplyProperties(entity, c, loadedObject);
                                mLoaderFunctions.ApplyDeactivatedComponentAttribute(entity, c, loadedObject);
                                // Only the first component with an equal id gets the data. This
                                // branch does not increment applied, so an id match alone does not
                                // cause another pass.
                                mComponentsWithoutTemplates.Remove(entry.Key);
                                break;
                            }
                        }
                    }
                    else
                    {
                        // Stays 0 when the entity or type has no entry yet, which selects the
                        // first component.
                        int alreadyApplied = 0;
                        Dictionary<Type, int> dictionary;
                        if (mAlreadyProcessedComponents.TryGetValue(entity.Id, out dictionary))
                            dictionary.TryGetValue(targetType, out alreadyApplied);

                        // Example: an entity with two components of the type and three saved
                        // entries fills index 0 and then index 1. The third entry finds a count of
                        // 2, which is not below 2, so it stays unmatched and is reported.
                        if (alreadyApplied < componentsToApplyTo.Length)
                        {
                            var c = componentsToApplyTo[alreadyApplied];
                            mLoaderFunctions.ApplyProperties(entity, c, loadedObject);
                            mLoaderFunctions.ApplyDeactivatedComponentAttribute(entity, c, loadedObject);

                            applied++;

                            if (dictionary == null)
                            {
                                dictionary = new Dictionary<Type, int>();
                                mAlreadyProcessedComponents[entity.Id] = dictionary;
                            }

                            // The count read above selects the component, so recording a delta of
                            // 1 here moves the next entry of this type on this entity to the
                            // following component.
                            dictionary.ApplyDelta(targetType, 1, 0);
                            mComponentsWithoutTemplates.Remove(entry.Key);
                        }
                    }
                }

                // Runs after every pass, including the last one, which applies nothing by count.
                mLoaderFunctions.ApplyLateActions(false);
            } while (applied > 0);

            // Everything still here found no component to take its data.
            foreach (var entry in mComponentsWithoutTemplates)
            {
                Entity entity = entry.Value.TargetEntity;
                LoadedObject loadedObject = entry.Value.LoadedObject;

                string missingInformation = string.Empty;
                string componentTypeName;
                Type componentType = null;
                if (loadedObject.TryGet("__type__", out componentTypeName))
                    componentType = mLoaderFunctions.LookupComponentType(componentTypeName);

                // The type name falls back to a placeholder when __type__ is missing or the lookup
                // yields null.
                missingInformation = componentType?.Name ?? "<unkown>";

                LoadedValue componentIdData;
                if (loadedObject.TryGet("__componentid__", out componentIdData))
                    missingInformation += $" componentId: {componentIdData}";

                // A type that can't be resolved is always logged. Resolved types, or their base
                // types, carrying DontReportNotRestoredComponentsAttribute are left out of the
                // log.
                if (componentType == null || !componentType.IsDefined(typeof(DontReportNotRestoredComponentsAttribute), true))
                    Logger.Default.Error($"{nameof(LateApplyComponentDataAction)}.{nameof(Apply)}(): Couldn't restore component '{missingInformation}' for '{entity}' because no component to apply the data to could be found!");
            }
        }

        private object GetComponentIdValue(LoadedValue componentIdData, Type targetType)
        {
            if (targetType.IsEnum)
            {
                // Enum.ToObject turns an integral underlying value into a boxed enum of the target
                // type. A plain boxed integer would not be Equal to a boxed enum id.
                return Enum.ToObject(targetType, componentIdData.UnderlyingData);
            }

            return componentIdData.UnderlyingData;
        }
    }
}
