/*
 * Rebuilds game state from a parsed savegame tree: entities and their components first, then
 * dialogue data, system snapshots and the map path, all collected into a LoadGameResult together
 * with follow-up actions. Entities are created from their saved entity template, template
 * components are paired with saved component data, and leftover saved components are recreated
 * from component templates or, if marked runtime-added, by reflection. Components saved without a
 * template are handed to SavegameLoaderFunctions and resolved later by
 * LateApplyComponentDataAction, which also receives per-entity component counts. The loader keeps
 * each entity's saved object so that an optional debug pass can report components that were saved
 * but not restored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Dalvevio.RENSAREN.ServerClientCommons;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Events;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Systems;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.CommandProcessing;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.EntityStateChange;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;
using Dalvevio.RENSAREN.ServerClientCommons.Trigger;
using RENSAREN.Client.Savegames.Debugging;
using RENSAREN.Client.Savegames.TemplateProviders;
using RENSAREN.Client.Visualization.Agents;
using RENSAREN.Core.Compatibility.Logging;
using RENSAREN.Core.Compatibility.Utilities;
using Logger = RENSAREN.Core.Compatibility.Logging.Logger;

namespace RENSAREN.Client.Savegames.Loading
{
	public class SavegameLoader
	{
		/// <summary>
		/// Shared empty list for component types that have no saved entries; no pair is ever formed
		/// from it, so nothing is removed from it and it stays empty.
		/// </summary>
		private static readonly List<LoadedObject> sEmptyLoadedObjects = new List<LoadedObject>();
		private readonly bool mDebug;
		/// <summary>
		/// Saved object for each loaded entity, kept so the debug pass can read each entity's
		/// __debuginfo__.
		/// </summary>
		private readonly Dictionary<Entity, LoadedObject> mEntityLoadedObjects = new Dictionary<Entity, LoadedObject>();
		private readonly ISavegameHelpers mHelpers;

		public SavegameLoader(ISavegameHelpers helpers, bool debug)
		{
			mHelpers = helpers;
			mDebug = debug;
		}

		/// <summary>
		/// A missing EntitySystem, DialogueSystem or Map throws LoadGameException, while a missing
		/// snapshot only logs an error. Snapshots and actions are added to the result in the order
		/// written here.
		/// </summary>
		public LoadGameResult Load(LoadedObject data, LoadGameContext context, string name)
		{
			SavegameLoaderFunctions loaderFunctions = new SavegameLoaderFunctions(mHelpers, context);

			LoadGameResult result = new LoadGameResult();

			// Read entity system first
			Dictionary<int, Dictionary<Type, int>> entityIdToTypeToNumberOfComponents =
				ReadEntitySystem(data, context, loaderFunctions);

			ReadDialogueSystem(data, context);
			ReadSnapshot<TriggerSystemSnapshot>(data, result, "TriggerSystem");
			ReadSnapshot<TileTriggerControllerSnapshot>(data, result, "TileTriggerController", true);
			ReadSnapshot<SimulationSnapshot>(data, result, "Simulation");
			ReadSnapshot<VisualEntityRegistrySnapshot>(data, result, "VisualEntities");
			ReadSnapshot<GameStateControllerSnapshot>(data, result, "GameStateController");

			ReadSnapshot<ExpectedCommandSequenceControllerSnapshot>(data, result, "ExpectedCommandSequenceController");
			result.MapToLoad = ReadMap(data);

			result.Add(new GameWasLoadedFromSavegame());

			// Components without templates can't be built during entity loading; this action
			// receives them, together with the per-entity counts, for a later step.
			LateApplyComponentDataAction lateApplyComponentAction =
				new LateApplyComponentDataAction(loaderFunctions, loaderFunctions.ComponentsWithoutTemplates,
					entityIdToTypeToNumberOfComponents);
			result.Add(lateApplyComponentAction);

			// The debug check is wrapped in a lambda, so mDebug is tested only when the report
			// action runs.
			ReportRemainingSavegameProblems reportAction = new ReportRemainingSavegameProblems(new Action[]
			{
				loaderFunctions.ReportComponentsWithoutTemplates,
				() => DoDebugChecks(loaderFunctions)
			});
			result.Add(reportAction);

			result.Filename = name;

			return result;
		}

		/// <summary>
		/// Pass optional as true for entries that may be absent; a missing entry is then skipped
		/// without logging.
		/// </summary>
		private void ReadSnapshot<T>(LoadedObject data, ISavegameSnapshotStorage snapshotStorage, string property,
			bool optional = false) where T : class, new()
		{
			T snapshot;
			if (data.TryGet(property, out snapshot))
			{
				snapshotStorage.Add(snapshot);
			}
			else
			{
				if (!optional)
					Logger.Default.Error(string.Format("{0}.{1}<{2}>(): Missing '{3}' ", nameof(SavegameLoader),
						nameof(ReadSnapshot), typeof(T).Name, property));
			}
		}

		/// <summary>
		/// The map path is mandatory; without it the result would name no map to load.
		/// </summary>
		private static string ReadMap(LoadedObject data)
		{
			string mapPath;
			if (data.TryGet("Map", out mapPath))
				return mapPath;
			throw new LoadGameException(string.Format("Couldn't read '{0}' from savegame", "Map"));
		}

		private void ReadDialogueSystem(LoadedObject data, LoadGameContext context)
		{
			string loadedDialogueSystem;
			if (!data.TryGet("DialogueSystem", out loadedDialogueSystem))
				throw new LoadGameException(string.Format("{0}: Missing '{1}'", "ReadDialogueSystem",
					"DialogueSystem"));

			context.MetaSystemsContext.DialogueSystem.RestoreSaveData(loadedDialogueSystem);
		}

		private Dictionary<int, Dictionary<Type, int>> ReadEntitySystem(LoadedObject data, LoadGameContext context,
			SavegameLoaderFunctions loaderFunctions)
		{
			LoadedObject loadedEntityStages;
			if (!data.TryGet("EntitySystem", out loadedEntityStages))
				throw new LoadGameException(string.Format("{0}: Missing '{1}'", "ReadEntitySystem",
					"EntitySystem"));

			// Each event goes through a short-lived publisher that is disposed immediately, so the
			// entity load is bracketed by a loading event and a loaded event.
			using (EventPublisher eventPublisher = new EventPublisher(context.MetaSystemsContext.EventSystem))
			{
				eventPublisher.PublishEvent(new EntitySystemLoadingEvent());
			}

			Dictionary<int, Dictionary<Type, int>> entityIdToTypeToNumberOfComponents = LoadEntities(context,
				loadedEntityStages, loaderFunctions);

			// Called only after every stage and every entity has been loaded.
			loaderFunctions.ApplyLateActions(true);

			// Entities were registered under their saved ids, so the next free id is recomputed
			// here.
			context.MetaSystemsContext.EntitySystem.UpdateNextFreeId();

			using (EventPublisher eventPublisher = new EventPublisher(context.MetaSystemsContext.EventSystem))
			{
				eventPublisher.PublishEvent(new EntitySystemLoadedEvent());
			}

			return entityIdToTypeToNumberOfComponents;
		}

		/// <summary>
		/// Returns, for each saved entity Id, how many components of each type were paired or
		/// created. A repeated entity Id makes the final Dictionary.Add throw.
		/// </summary>
		private Dictionary<int, Dictionary<Type, int>> LoadEntities(LoadGameContext context, LoadedObject entityStages,
			SavegameLoaderFunctions resolveUtilities)
		{
			Dictionary<int, Dictionary<Type, int>> entityIdToTypeToNumberOfComponents =
				new Dictionary<int, Dictionary<Type, int>>();
			EntitySystem entitySystem = context.MetaSystemsContext.EntitySystem;

			ITemplateProvider<EntityTemplate> entityProvider =
				mHelpers.GetTemplateProvider<EntityTemplate>();

			if (entityProvider == null)
			{
				throw new LoadGameException(string.Format("{0}: Couldn't find template provider for {1}",
					"ReadEntitySystem", "EntityTemplate"));
			}

			List<LoadedObject> componentsToCreate = new List<LoadedObject>();

			// Each top-level key names a stage, and the stage is pushed before its entities are
			// registered.
			foreach (KeyValuePair<string, LoadedValue> current in entityStages)
			{
				string index = current.Key;
				LoadedArray entities;
				if (!current.Value.TryCast(out entities))
					throw new LoadGameException(string.Format("{0}: Entities for stage '{1}' are not of type {2}",
						"ReadEntitySystem", index, "LoadedArray"));
				entitySystem.PushStage(index);
				foreach (LoadedValue entityValue in entities)
				{
					LoadedObject entityLoadedObject;
					if (!entityValue.TryCast(out entityLoadedObject))
						throw new LoadGameException(string.Format("{0}: Entity data is not an object",
							"ReadEntitySystem"));
					// __id__ is the savegame reference id that other saved data uses to point at
					// this entity; it is separate from the entity's own Id.
					int referenceId;
					if (!entityLoadedObject.TryGet("__id__", out referenceId))
						throw new LoadGameException(string.Format("{0}: Entity doesn't have a field {1}",
							"ReadEntitySystem", "__id__"));
					int templateReferenceId;
					if (!entityLoadedObject.TryGet("__componentid__", out templateReferenceId))
						throw new LoadGameException(string.Format("{0}: Entity doesn't have a field {1}",
							"ReadEntitySystem", "__componentid__"));
					EntityTemplate template;
					if (!entityProvider.TryGet(templateReferenceId, out template))
						throw new LoadGameException(string.Format("{0}: Couldn't find template for {1}",
							"ReadEntitySystem", templateReferenceId));
					int entityId;
					if (!entityLoadedObject.TryGet("Id", out entityId))
						throw new LoadGameException(string.Format("{0}: {1} reference: {2}: Couldn't retrieve '{3}'",
							"ReadEntitySystem", "Entity", referenceId, "Id"));
					Entity entity = new Entity(entityId);

					// The entity starts with its template's components; saved data then overwrites
					// them or adds further components.
					foreach (IInstantiableComponent instantiableComponent in (EntityTemplate) template.Instantiate())
					{
						entity.AddComponent(instantiableComponent);
					}
					// Registered without events, so listeners see only the loading and loaded
					// events around the whole pass.
					entitySystem.RegisterWithoutEvents(entity);
					mEntityLoadedObjects.Add(entity, entityLoadedObject);
					resolveUtilities.AddObjectReference(referenceId, entity);
					LoadedArray loadedComponents;
					if (!entityLoadedObject.TryGet("Components", out loadedComponents))
						throw new LoadGameException(string.Format("{0}: Couldn't find property {1} for {2}",
							"ReadEntitySystem", "Components", referenceId));
					// The list is reused for each entity and filled by PrepareLoadedComponents
					// with the entries flagged as without template.
					componentsToCreate.Clear();
					Dictionary<Type, List<LoadedObject>> typesToLoadedObjects =
						PrepareLoadedComponents(referenceId, loadedComponents, componentsToCreate,
							resolveUtilities);

					Dictionary<Type, int> componentCounts = new Dictionary<Type, int>();
					List<KeyValuePair<RENSAREN.Core.Compatibility.Components.IComponent, LoadedObject>> componentToLoadedObjects = new List<KeyValuePair<RENSAREN.Core.Compatibility.Components.IComponent, LoadedObject>>();
					// Groups the entity's current components by exact runtime type, so each type's
					// instances are paired only with saved entries of that same type.
					foreach (var typeAndComponents in entity
						.GetComponents<RENSAREN.Core.Compatibility.Components.IComponent>()
						.GroupBy(c => c.GetType())
						.ToDictionary(c => c.Key, c => c.ToArray()))
					{
						Type componentType = typeAndComponents.Key;

						SavegameTypeInformation.Information typeInformation =
							SavegameTypeInformation.Get(componentType);

						List<LoadedObject> loadedObjects;
						if (!typesToLoadedObjects.TryGetValue(componentType, out loadedObjects))
							loadedObjects = sEmptyLoadedObjects;

						// When the type exposes a component id, saved entries are paired by the
						// value in __componentid__; template components with no matching id keep
						// their template values.
						if (typeInformation.ComponentIdGetter != null)
						{
							var loadedIdToLoadedObjects = loadedObjects.Select(o =>
								new KeyValuePair<object, LoadedObject>(ExtractComponentId(o), o)).ToList();
							foreach (RENSAREN.Core.Compatibility.Components.IComponent referenceComponent in typeAndComponents.Value)
							{
								object id = typeInformation.ComponentIdGetter(referenceComponent);
								LoadedObject loadedComponent;
								if (loadedIdToLoadedObjects.TryRetrieveAndDelete(id, out loadedComponent))
								{
									componentToLoadedObjects.Add(new KeyValuePair<RENSAREN.Core.Compatibility.Components.IComponent, LoadedObject>(referenceComponent, loadedComponent));
								}
							}
						}
						else
						{
							// Otherwise entries are paired by position, walking down from the last
							// common index. Example: 3 template components and 2 saved entries
							// pair indices 1 and 0, and the third component keeps its template
							// values.
							for (int i = Math.Min(typeAndComponents.Value.Length, loadedObjects.Count) - 1; i >= 0; i--)
							{
								RENSAREN.Core.Compatibility.Components.IComponent component = typeAndComponents.Value[i];
								LoadedObject loadedObject = loadedObjects[i];
								componentToLoadedObjects.Add(new KeyValuePair<RENSAREN.Core.Compatibility.Components.IComponent, LoadedObject>(component, loadedObject));
							}

							// A count is recorded only in this positional branch, and it equals
							// the number of pairs just formed for this type.
							componentCounts[componentType] = componentToLoadedObjects.Count;
						}

						foreach (var keyValue in componentToLoadedObjects)
						{
							RENSAREN.Core.Compatibility.Components.IComponent component = keyValue.Key;
							LoadedObject loadedObject = keyValue.Value;

							resolveUtilities.ApplyProperties(entity, component, loadedObject);
							resolveUtilities.ApplyDeactivatedComponentAttribute(entity, component,
								loadedObject);

							// Paired entries are removed, so whatever is left in
							// typesToLoadedObjects is saved data that no template component
							// received.
							loadedObjects.Remove(loadedObject);
							if (loadedObjects.Count == 0)
							{
								typesToLoadedObjects.Remove(componentType);
							}
						}
						componentToLoadedObjects.Clear();
					}

					// Leftover entries are recreated from their component template. Each one needs
					// __type__ and __componentid__, and a type with no template provider is logged
					// and skipped.
					foreach (var keyComponentsLoadedObj in typesToLoadedObjects)
					{
						foreach (LoadedObject loadedComponentObject in keyComponentsLoadedObj.Value)
						{
							// Create component from type accessible in the loadedComponentObject
							string typeName;
							if (!loadedComponentObject.TryGet("__type__", out typeName))
								throw new LoadGameException(string.Format("{0}.{1}: no field {2} found for component to recreate",
									"ReadEntitySystem", nameof(LoadEntities), "__type__"));

							Type type = resolveUtilities.LookupComponentType(typeName);
							ITemplateProvider componentTemplateProvider =
								mHelpers.GetTemplateProvider(type);
							if (componentTemplateProvider != null)
							{
								int templateId;

								if (!loadedComponentObject.TryGet("__componentid__", out templateId))
									throw new LoadGameException(string.Format("{0}.{1}: no field {2} found for component to recreate",
										"ReadEntitySystem", nameof(LoadEntities),
											"__componentid__"));

								IInstantiableComponent componentTemplate;
								if (!componentTemplateProvider.TryGet(
										templateId, out componentTemplate))
											throw new LoadGameException(string.Format("{0}.{1}: no template for id {2} found for component to recreate",
												"ReadEntitySystem", nameof(LoadEntities), GameLogicIDs.GetShortPropertyName(templateId)));

								RENSAREN.Core.Compatibility.Components.IComponent newComponent =
									(RENSAREN.Core.Compatibility.Components.IComponent) componentTemplate.Instantiate();
								// Properties are applied before AddComponent, so the component
								// joins the entity already holding its saved values; the
								// deactivated state is applied after it is added.
								resolveUtilities.ApplyProperties(entity, newComponent, loadedComponentObject);
								entity.AddComponent(newComponent);
								resolveUtilities.ApplyDeactivatedComponentAttribute(entity, newComponent,
									loadedComponentObject);

								componentCounts.ApplyDelta(type, 1);
							}
							else
								Logger.Default.Error(string.Format(
									"{0}.{1}(): No template provider for {2}",
									nameof(SavegameLoader), nameof(LoadEntities), type));
						}
					}

					foreach (LoadedObject uncreatedComponent in componentsToCreate)
					{
						string componentTypeName;
						if (!uncreatedComponent.TryGet("__type__", out componentTypeName))
							throw new LoadGameException(string.Format("{0}.{1}: no field {2} found for component to recreate",
								"ReadEntitySystem", nameof(LoadEntities), "__type__"));

						Type type = resolveUtilities.LookupComponentType(componentTypeName);

						// Runtime-added types have no template and are built with their public
						// parameterless constructor; all other types are queued by __id__ for
						// LateApplyComponentDataAction.
						if (type.IsDefined(typeof(SavegameRuntimeAddedComponentAttribute), true))
						{
							RENSAREN.Core.Compatibility.Components.IComponent newComponent =
								(RENSAREN.Core.Compatibility.Components.IComponent) Activator.CreateInstance(type);
							resolveUtilities.ApplyProperties(entity, newComponent, uncreatedComponent);
							entity.AddComponent(newComponent);

							resolveUtilities.ApplyDeactivatedComponentAttribute(entity, newComponent,
								uncreatedComponent);

							componentCounts.ApplyDelta(type, 1);
						}
						else
						{
							int componentReferenceId;
							if (!uncreatedComponent.TryGet("__id__", out componentReferenceId))
								throw new LoadGameException(string.Format("{0}.{1}: No field {2} found for component to recreate",
									"ReadEntitySystem", nameof(LoadEntities), "__id__"));

							// An ArgumentException from Add, for example from a repeated reference
							// id, is logged, that component is left out, and loading continues.
							try
							{
								resolveUtilities.ComponentsWithoutTemplates.Add(componentReferenceId,
									new SavegameLoaderFunctions.ComponentWithoutTemplateInformation()
									{
										LoadedObject = uncreatedComponent,
										TargetEntity = entity
									});
							}
							catch (ArgumentException exception)
							{
								Logger.Default.Error(string.Format(
									"{0}.{1}(): entity: {2}: component {3}: \n{4}",
									nameof(SavegameLoader), nameof(LoadEntities), entity, type,
									exception.ToString()));
							}
						}
					}

					entityIdToTypeToNumberOfComponents.Add(entityId, componentCounts);
				}
			}

			return entityIdToTypeToNumberOfComponents;
		}

		/// <summary>
		/// Returns the raw stored value so it can be compared with what ComponentIdGetter returns
		/// for a template component.
		/// </summary>
		private object ExtractComponentId(LoadedObject loadedObject)
		{
			LoadedValue componentId;
			if (!loadedObject.TryGet("__componentid__", out componentId))
				throw new LoadGameException(string.Format("{0}.{1}(): No field '{2}'", nameof(SavegameLoader),
					nameof(ExtractComponentId), "__componentid__"));

			return componentId.UnderlyingData;
		}

		private void DoDebugChecks(SavegameLoaderFunctions resolveUtilities)
		{
			if (!mDebug)
				return;

			EntitySystemDebugCheck(resolveUtilities);
		}

		/// <summary>
		/// Collects every mismatch into one builder and logs a single warning, only when at least
		/// one mismatch was found.
		/// </summary>
		private void EntitySystemDebugCheck(SavegameLoaderFunctions resolveUtilities)
		{
			System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
			bool anyWarning = false;

			foreach (KeyValuePair<Entity, LoadedObject> keyValuePair in mEntityLoadedObjects)
			{
				Entity entity = keyValuePair.Key;
				bool headerEmitted = false;
				EntitySavegameDebugInfo debugInfo;
				if (keyValuePair.Value.TryGet("__debuginfo__", out debugInfo))
				{
					CheckComponentsDebugInfo(resolveUtilities, entity, "ActiveComponents", entity.Components,
						debugInfo.ActiveComponentTypes, stringBuilder, ref headerEmitted, ref anyWarning);
					CheckComponentsDebugInfo(resolveUtilities, entity, "DeactivatedComponents",
						entity.DeactivatedComponents, debugInfo.DeactivatedComponentTypes, stringBuilder, ref headerEmitted,
						ref anyWarning);
				}
			}

			if (anyWarning)
				Logger.Default.Warning(stringBuilder.ToString());
		}

		/// <summary>
		/// Removes each present component's full type name from the saved list, which alters the
		/// debug info's own list, then reports the names that remain. Names that don't resolve to a
		/// type, runtime-added types and types marked DontReportNotRestoredComponents are skipped.
		/// headerEmitted is shared by both calls for an entity, so the entity is written once,
		/// while the label is written once per call.
		/// </summary>
		private void CheckComponentsDebugInfo(SavegameLoaderFunctions resolveUtilities, Entity entity, string label,
			ComponentLookup components, List<string> savedComponentTypes, System.Text.StringBuilder stringBuilder,
			ref bool headerEmitted, ref bool anyWarning)
		{
			bool labelEmitted = false;
			foreach (RENSAREN.Core.Compatibility.Components.IComponent component in components)
			{
				string fullName = component.GetType().FullName;
				savedComponentTypes.Remove(fullName);
			}

			if (savedComponentTypes.Count > 0)
			{
				foreach (string removedComponentType in savedComponentTypes)
				{
					Type type;
					resolveUtilities.TryGetType(removedComponentType, out type);

					if (type == null)
						continue;
					if (type.IsDefined(typeof(SavegameRuntimeAddedComponentAttribute), true))
						continue;
					if (type.IsDefined(typeof(DontReportNotRestoredComponentsAttribute), true))
						continue;

					if (!headerEmitted)
					{
						stringBuilder.AppendLine($"{entity}");
						headerEmitted = true;
					}

					if (!labelEmitted)
					{
						stringBuilder.AppendLine(label);
						labelEmitted = true;
					}

					stringBuilder.AppendLine(
						$"\t{removedComponentType} was in the original savegame but isn't anymore");
					anyWarning = true;
				}
			}
		}

		/// <summary>
		/// Sorts an entity's saved component entries: those whose __withouttemplate__ is present
		/// and true go to componentsToCreate, and the rest are grouped by resolved type in array
		/// order, which the positional pairing relies on. A non-object entry or an unknown type
		/// name throws.
		/// </summary>
		private Dictionary<Type, List<LoadedObject>> PrepareLoadedComponents(int referenceId,
			LoadedArray loadedComponents, List<LoadedObject> componentsToCreate, SavegameLoaderFunctions resolveUtilities)
		{
			Dictionary<Type, List<LoadedObject>> typesToLoadedObjects = new Dictionary<Type, List<LoadedObject>>();
			int index = 0;
			foreach (LoadedValue loadedValue in loadedComponents)
			{
				LoadedObject loadedComponentObject;
				if (!loadedValue.TryCast(out loadedComponentObject))
					throw new LoadGameException(string.Format("{0}.{1}: Entity {2}: {3} entry {4} isn't an object",
						"ReadEntitySystem", nameof(PrepareLoadedComponents), referenceId,
						"Components", index));
				bool isWithoutTemplate;
				if (loadedComponentObject.TryGet("__withouttemplate__", out isWithoutTemplate) & isWithoutTemplate)
				{
					componentsToCreate.Add(loadedComponentObject);
				}
				else
				{
					string typeName;
					if (!loadedComponentObject.TryGet("__type__", out typeName))
						throw new LoadGameException(
							string.Format("{0}.{1}: Entity {2}: {3} entry {4} doesn't have a field {5}",
								"ReadEntitySystem", nameof(PrepareLoadedComponents),
								referenceId, "Components", index, "__type__"));
					Type componentType = resolveUtilities.LookupComponentType(typeName);
					if (componentType == null)
						throw new LoadGameException(string.Format(
							"{0}.{1}: Entity {2}: {3} entry {4}: Couldn't find type '{5}'",
							"ReadEntitySystem", nameof(PrepareLoadedComponents), referenceId,
							"Components", index, typeName));
					List<LoadedObject> loadedObjectsForType;
					if (!typesToLoadedObjects.TryGetValue(componentType, out loadedObjectsForType))
					{
						loadedObjectsForType = new List<LoadedObject>();
						typesToLoadedObjects[componentType] = loadedObjectsForType;
					}

					loadedObjectsForType.Add(loadedComponentObject);
					// index advances only for entries not flagged as without template, so error
					// messages number only those entries.
					++index;
				}
			}

			return typesToLoadedObjects;
		}
	}
}
