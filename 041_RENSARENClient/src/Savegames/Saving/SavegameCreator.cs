/*
 * Builds a savegame as a tree of saved values and a separate brief describing it. The tree holds
 * every stage's entities, the dialogue data and a version number. While a mission runs, it also
 * holds snapshots of the mission's systems and the map name. Each entity stores its template
 * reference and its components, and each component is encoded by the encoder the helpers return
 * for its type, together with the template component it is paired with. The entries carry the
 * markers the loader reads back: __type__, __withouttemplate__ and __deactivated__. The grouping
 * of a template's components by type is cached per creator instance and reused across entities and
 * saves.
 */
namespace RENSAREN.Client.Savegames.Saving
{
    using System;
    using System.Linq;
    using Dalvevio.Multiplayer;
    using Dalvevio.RENSAREN.ServerClientCommons;
    using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
    using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
    using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Systems;
    using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
    using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.CommandProcessing;
    using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
    using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.EntityStateChange;
    using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Components;
    using Dalvevio.RENSAREN.ServerClientCommons.Trigger;
    using Client.Savegames.Debugging;
    using Client.Savegames.TemplateProviders;
    using Client.Visualization.Agents;
    using Core.Compatibility;
    using Core.Compatibility.Components;
    using Core.Compatibility.Logging;
    using Savegames;
    using System.Collections.Generic;

    /// <summary>
    /// Functions to store data into savegames.
    /// </summary>
    public class SavegameCreator : Loading.ISavegameSaveUtilities
    {
        /// <summary>
        /// Status ids read from the campaign entity. The difficulty status value is compared
        /// against the three Difficulty constants below, and the two unlock statuses decide the
        /// world-map area in the brief.
        /// </summary>
        private const int CampaignDifficultyStatus = 1638400;
        private const int CampaignArea3UnlockedStatus = 1638411;
        private const int CampaignArea2UnlockedStatus = 1638414;
        private const int DifficultyEasy = 917504;
        private const int DifficultyNormal = 917505;
        private const int DifficultyHard = 917506;

        private readonly bool mDebug;
        private readonly ISavegameHelpers mHelpers;

        /// <summary>
        /// For each template: The types of the components of that template.
        /// </summary>
        private readonly Dictionary<EntityTemplate, Dictionary<Type, IComponent[]>> mEntityTemplateComponentsCache = new Dictionary<EntityTemplate, Dictionary<Type, IComponent[]>>();

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="helpers">A data object to retrieve information. Usually the <see cref="SavegameHelpers"/>.</param>
        /// <param name="debug">If <c>true</c>, debug information will be stored as well (which makes the savegames bigger)</param>
        public SavegameCreator(ISavegameHelpers helpers, bool debug)
        {
            mHelpers = helpers;
            mDebug = debug;
        }

        /// <summary>
        /// Access to the registered templates.
        /// </summary>
        public ITemplateProviderStorage TemplateProviders => mHelpers;

        /// <summary>
        /// Create a savegame.
        /// </summary>
        /// <param name="context">Stores information about the current game.</param>
        /// <returns>The created savegame.</returns>
        public ISavegame Save(SaveGameContext context)
        {
            // A new factory is created for each save, and every value in this savegame comes from
            // it.
            var valueFactory = new SavegameValueFactory();
            SavedObject root = valueFactory.CreateObject();

            ISavedValue entitySystemData = SaveEntitySystem(valueFactory, context.MetaSystemsContext.EntitySystem);
            root.Store("EntitySystem", entitySystemData);

            root.Store("DialogueSystem", new SavedString(context.MetaSystemsContext.DialogueSystem.GetSaveData()));

            // Without a mission only the entity system, dialogue data and version are stored, and
            // no map name is written.
            if (context.MissionInstance != null)
            {
                var gameworldInstance = context.MissionInstance.GameworldInstance;
                var visualEntityRegistry = context.MissionInstance.InteractionServices.VisualEntityRegistry;

                SaveSnapshot("TriggerSystem", gameworldInstance.TriggerSystem, root, valueFactory);
                SaveSnapshot("TileTriggerController", gameworldInstance.TileTriggerController, root, valueFactory);
                SaveSnapshot("Simulation", gameworldInstance.Simulation, root, valueFactory);
                root.Store("Map", new SavedString(context.MissionInstance.Level.Name));
                SaveSnapshot("VisualEntities", visualEntityRegistry, root, valueFactory);
                SaveSnapshot("GameStateController", gameworldInstance.MetaSystemsContext.GameStateController, root, valueFactory);
                SaveSnapshot("ExpectedCommandSequenceController", gameworldInstance.Get<IExpectedCommandSequenceController>(), root, valueFactory);
            }

            // The version is stored after all other data, with the constant value 1.
            root.Store("_Version_", valueFactory.CreateInt(1));

            // The brief also tolerates a missing mission instance; its level name is then null.
            var brief = CreateBrief(context);

            return new Savegame
            {
                Root = root,
                Brief = brief,
            };
        }

        private static void SaveSnapshot<TSnapshot>(string targetName, ISnapshotable<TSnapshot> snapshotAble, SavedObject target, ISavegameValueFactory valueFactory) where TSnapshot : class, new()
        {
            // The snapshot is turned into structure data by the factory and stored under
            // targetName, so each system's key in the root is the string passed by Save.
            var snapshot = snapshotAble.GetSnapshot();
            var data = valueFactory.CreateStructureData(snapshot);

            target.Store(targetName, data);
        }

        /// <summary>
        /// Create a savegame brief for the passed context.
        /// </summary>
        /// <param name="context">The save game context for the savegame that a brief will be created for.</param>
        /// <returns>The created brief.</returns>
        public static SavegameBrief CreateBrief(SaveGameContext context)
        {
            Entity campaignEntity = context.MetaSystemsContext.CampaignEntity;
            // The campaign entity must carry a CampaignDataComponent, because the result is used
            // without a check.
            var campaignData = campaignEntity.GetComponent<CampaignDataComponent>();
            // Null when no mission runs. GetProgressionLocaID then takes its non-world-map branch,
            // because null is not equal to the world-map name.
            string levelName = context.MissionInstance?.Level.Name;
            var brief = new SavegameBrief
            {
                CampaignGuid = campaignData.Guid,
                CurrentProgress = GetProgressionLocaID(campaignEntity, levelName, context.MetaSystemsContext),
                PlayTime = campaignData.GetCurrentPlaytime(),
                CampaignId = campaignData.CampaignIndex,
                Difficulty = GetDifficultyLocaID(campaignEntity),
                LevelName = levelName,
            };

            // Each player agent adds its template reference as a mercenary id. Agents without a
            // TemplateReferenceComponent are logged and left out.
            foreach (var playerAgentEntity in context.MetaSystemsContext.EntitySystem.GetEntitiesWithComponent<IsPlayerAgentComponent>())
            {
                TemplateReferenceComponent templateRef;
                if (playerAgentEntity.TryGetComponent(out templateRef))
                    brief.MercenaryIds.Add(templateRef.Reference);
                else
                    Logger.Default.Error($"Couldn't retrieve {nameof(TemplateReferenceComponent)} for {playerAgentEntity}");
            }

            var multiplayerManager = context.MultiplayerManager;

            if (multiplayerManager.IsMultiplayerGame)
            {
                // The local user is excluded by comparing member ids, so only the other lobby
                // members become partners.
                var otherLobbyMembers = multiplayerManager.CurrentLobby.Members.Where(member => !member.Id.Equals(multiplayerManager.MultiplayerUser.Id));

                // In a game that is not multiplayer, Partners is not assigned here.
                brief.Partners = new List<SavegamePartner>();
                foreach (MultiplayerUser partner in otherLobbyMembers)
                    brief.Partners.Add(new SavegamePartner { Id = partner.Id.Value, LastKnownDisplayName = partner.Name });
            }

            return brief;
        }

        private ISavedValue SaveEntitySystem(ISavegameValueFactory valueFactory, EntitySystem entitySystem)
        {
            SavedObject root = valueFactory.CreateObject();

            // Each stage becomes one array in the result, keyed by the stage's identifier and
            // holding the stage's entities in enumeration order.
            foreach (var stageEntities in entitySystem)
            {
                SavedArray stageEntitiesData = valueFactory.CreateArray();
                root.Store(stageEntities.Key.Identifier, stageEntitiesData);

                foreach (var entity in stageEntities)
                {
                    SavedObject data = SaveEntity(valueFactory, entity);
                    stageEntitiesData.Add(data);
                }
            }

            return root;
        }

        private SavedObject SaveEntity(ISavegameValueFactory valueFactory, Entity entity)
        {
            SavedObject entityData = valueFactory.CreateObject(entity);
            // The Id is stored before any check, so an entity that fails the checks below is still
            // saved with its Id but without components.
            entityData.Store("Id", valueFactory.CreateInt(entity.Id));

            TemplateReferenceComponent template;
            if (entity.TryGetComponent(out template))
                entityData.Store("__componentid__", valueFactory.CreateInt(template.Reference));
            else
            {
                Logger.Default.Error($"Error saving: Entity {entity} without a template detected. Investigate why this happens and find a solution (either adding a template reference or implement code here)");
                return entityData;
            }

            EntityTemplate referencedTemplate;
            if (!mHelpers.GetTemplateProvider<EntityTemplate>().TryGet(template.Reference, out referencedTemplate))
            {
                Logger.Default.Error($"Error saving: The entity template {GameLogicIDs.GetShortPropertyName(template.Reference)} doesn't exist for {entity}");
                return entityData;
            }

            // Debug info lists the full type names of active and deactivated components and is
            // only written when the creator was built with debug on.
            if (mDebug)
            {
                var debugInfo = new EntitySavegameDebugInfo
                {
                    ActiveComponentTypes = entity.Components.Select(c => c.GetType().FullName).ToList(),
                    DeactivatedComponentTypes = entity.DeactivatedComponents.Select(c => c.GetType().FullName).ToList(),
                };
                entityData.Store("__debuginfo__", valueFactory.CreateDebugInfo(debugInfo));
            }

            Dictionary<Type, IComponent[]> allTemplateComponents;
            if (!mEntityTemplateComponentsCache.TryGetValue(referencedTemplate, out allTemplateComponents))
            {
                // Template components are grouped by exact runtime type. The array order within a
                // group is what count-based pairing in SaveComponents relies on.
                allTemplateComponents = referencedTemplate.GetComponents<IComponent>()
                    .GroupBy(c => c.GetType())
                    .ToDictionary(g => g.Key, g => g.ToArray());
                mEntityTemplateComponentsCache[referencedTemplate] = allTemplateComponents;
            }

            SavedArray toStoreComponents = valueFactory.CreateArray();
            entityData.Store("Components", toStoreComponents);
            // Active components are written first and deactivated ones after, all into the same
            // Components array. Deactivated entries are told apart only by __deactivated__.
            var activeComponents = entity.Components.GroupBy(c => c.GetType());
            foreach (var components in activeComponents)
                SaveComponents(entity, valueFactory, components, allTemplateComponents, toStoreComponents, NoAdditionalFields);

            var deactivatedComponents = entity.DeactivatedComponents.GroupBy(c => c.GetType());
            foreach (var components in deactivatedComponents)
                SaveComponents(entity, valueFactory, components, allTemplateComponents, toStoreComponents, component =>
                {
                    component.Store("__deactivated__", valueFactory.CreateBool(true));
                });

            return entityData;
        }

        /// <summary>
        /// A shared empty array used when a template has no components of a type, so lookups by
        /// index yield null instead of failing.
        /// </summary>
        private static readonly IComponent[] sNoComponents = new IComponent[0];

        private static void NoAdditionalFields(SavedObject component)
        {
            // nothing to do
        }

        /// <summary>
        /// Encodes one group of same-typed components, pairs each with a template component when
        /// possible, and appends the non-null results to componentsArray. An encoder missing for
        /// the type, or a missing template id, skips the whole group.
        /// </summary>
        private void SaveComponents(Entity entity, ISavegameValueFactory valueFactory, IGrouping<Type, IComponent> instanceComponents, Dictionary<Type, IComponent[]> allTemplateComponents, SavedArray componentsArray, Action<SavedObject> additionalFields)
        {
            // The template reference is already stored on the entity as __componentid__, so it is
            // not saved again as a component.
            if (instanceComponents.Key == typeof(TemplateReferenceComponent))
                return;

            var applyFunction = mHelpers.GetEncodeFunction(instanceComponents.Key);
            if (applyFunction == null)
            {
                Logger.Default.Error($"{nameof(SavegameCreator)}.{nameof(SaveEntity)}: Couldn't find encoder for {instanceComponents.Key.Name}");
                return;
            }

            var typeInformation = SavegameTypeInformation.Get(instanceComponents.Key);

            IComponent[] templateComponents;

            if (typeInformation.ComponentIdGetter != null)
            {
                // Slots start as null, and any slot not filled below means that component is saved
                // without a template.
                templateComponents = new IComponent[instanceComponents.Count()];
                var templateProvider = mHelpers.GetTemplateProvider(instanceComponents.Key);
                if (templateProvider != null)
                {
                    int componentIndex = 0;
                    foreach (IComponent instanceComponent in instanceComponents)
                    {
                        IComponent templateComponent;

                        // Ids from this getter are cast to int before the provider lookup, so the
                        // getter must return a value that unboxes to int.
                        var id = (int)typeInformation.ComponentIdGetter(instanceComponent);
                        if (templateProvider.TryGet(id, out templateComponent))
                        {
                            templateComponents[componentIndex] = templateComponent;
                        }
                        else
                        {
                            Logger.Default.Error($"{instanceComponents.Key.Name}: Couldn't find template for id {GameLogicIDs.GetShortPropertyName(id)}");
                            // Returning here means no component of this type is saved for the
                            // entity, including those already paired.
                            return;
                        }
                        componentIndex++;
                    }
                }
                else
                {
                    // Without a type-specific provider, the candidates are the entity template's
                    // own components of this type, matched by equal id.
                    IComponent[] availableTemplates;
                    if (!allTemplateComponents.TryGetValue(instanceComponents.Key, out availableTemplates))
                        availableTemplates = sNoComponents;

                    var availableTemplateComponents = availableTemplates.Select(t => new KeyValuePair<object, IComponent>(typeInformation.ComponentIdGetter(t), t)).ToList();

                    int componentIndex = 0;
                    foreach (var instanceComponent in instanceComponents)
                    {
                        var key = typeInformation.ComponentIdGetter(instanceComponent);
                        IComponent associatedComponent;
                        if (availableTemplateComponents.TryRetrieveAndDelete(key, out associatedComponent))
                            templateComponents[componentIndex] = associatedComponent;
                        // Don't error out if we don't assiociated instance components with template components. Otherwise the `this.GetComponentInResolvedActors<T>(actorIndex)` functionality wouldn't work

                        componentIndex++;
                    }
                }
            }
            else
            {
                // Types without an id getter are paired by position. Example: three instance
                // components against a template with two gives template components 0 and 1 to the
                // first two, and null to the third.
                if (!allTemplateComponents.TryGetValue(instanceComponents.Key, out templateComponents))
                    templateComponents = sNoComponents;
            }

            int index = 0;
            foreach (var component in instanceComponents)
            {
                // ElementAtOrDefault yields null past the end of the array, which covers both the
                // empty shared array and unfilled slots.
                var templateComponent = templateComponents.ElementAtOrDefault(index);
                SavedObject encodedData = applyFunction(entity, valueFactory, this, component, templateComponent);
                // An encoder may return null, in which case nothing is stored for that component,
                // but the index still advances so that later pairings stay aligned.
                if (encodedData != null)
                {
                    componentsArray.Add(encodedData);
                    // The assembly-qualified name lets the loader look up the component type from
                    // the saved string.
                    encodedData.Store("__type__", valueFactory.CreateString(typeInformation.AssemblyQualifiedName));

                    if (templateComponent == null)
                        encodedData.Store("__withouttemplate__", valueFactory.CreateBool(true));

                    additionalFields(encodedData);
                }

                index++;
            }
        }

        private static string GetDifficultyLocaID(Entity campaignEntity)
        {
            // The status value is cast to int before matching, so only exact equality with one of
            // the three constants yields a known difficulty. Any other value, including a missing
            // status, falls through to the fallback text.
            switch ((int)campaignEntity.GetStatusValueOrDefault(CampaignDifficultyStatus))
            {
                case DifficultyEasy:
                    return "Difficulty.Easy";

                case DifficultyNormal:
                    return "Difficulty.Normal";

                case DifficultyHard:
                    return "Difficulty.Hard";
            }

            return "Unknown Difficulty";
        }

        private static string GetProgressionLocaID(Entity campaignEntity, string levelName, MetaSystemsContext context)
        {
            // Outside the world map, progress comes from the node of the first world-map agent
            // that is not AI-controlled. A missing agent or position component gives an
            // unknown-area text.
            if (levelName != "00-00_WorldMap")
            {
                var entity = context.EntitySystem.GetEntitiesWithComponent<WorldMapAgentComponent>().FirstOrDefault(p => !p.IsAIControlled());
                if (entity == null)
                    return "Unkown Area";

                NodeGraphPositionComponent nodeGraphPosition;
                if (!entity.TryGetComponent(out nodeGraphPosition))
                    return "Unkown Area";

                var graphNode = context.NodeGraphSystem.GetGraphNodeFromId(nodeGraphPosition.NodeId);

                // Story battles take precedence over generic battle levels at the node. If the
                // node has neither, the area is unknown.
                var storyBattle = graphNode.StoryBattles.FirstOrDefault();
                if (storyBattle != null)
                    return storyBattle.LocaId;

                var genericBattle = graphNode.BattleLevelComponents.FirstOrDefault();
                if (genericBattle != null)
                    return genericBattle.LocaId;
                return "Unknown Area";
            }

            // On the world map, the highest unlocked area wins: Area3 is tested before Area2, each
            // needs a status value above 0.9, and Area1 is the default.
            if (campaignEntity.GetStatusValueOrDefault(CampaignArea3UnlockedStatus) > 0.9f)
                return "Location.Area3";
            if (campaignEntity.GetStatusValueOrDefault(CampaignArea2UnlockedStatus) > 0.9f)
                return "Location.Area2";

            return "Location.Area1";
        }
    }
}
