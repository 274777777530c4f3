/*
 * Spawns the different kinds of entities in a gameworld instance and reacts to entity and
 * component events with follow-up events and activities. Every spawn method publishes
 * EntitySpawnedEvent before EntitySpawnVisualizationEvent and wraps the entity in a
 * LogicSpawnResult. Agent, interactive object and world object spawns add their components inside
 * a VisualizationUnitCollector. They take its result before the block ends and publish it after
 * the visualization event, then run the entity's spawn activities. The event handlers turn
 * deactivation and removal of a position component into EntityDespawnedEvent and reactivation into
 * EntityRespawnedEvent. Deaths run the death activities. Spawns reset last-attacked data, and
 * disposal cleans battle map components from player agents.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Events;
using Dalvevio.RENSAREN.ServerClientCommons.ArtificialIntelligence;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Locomotion;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Turnbased;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Systems;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Pathfinding;
using Dalvevio.RENSAREN.ServerClientCommons.Trigger;
using global::RENSAREN.Core.Compatibility.Components;
using global::RENSAREN.Core.Compatibility.Logging;
using global::RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities
{
	public class EntityService : AnEventPublisher, IEntityService, IEventListener<EntitySpawnedEvent>, IEventListener<EntityDiedEvent>, IEventListener<PreGameworldInstanceDisposedEvent>, IEventListener<ComponentRemovedEvent>, IEventListener<ComponentDeactivatedEvent>, IEventListener<ComponentReactivatedEvent<IPositionComponent>>
	{
		private readonly IActivitySystem mActivitySystem;
		private readonly IEntityFactory mEntityFactory;
		private readonly EntitySystem mEntitySystem;
		private readonly ILocomotionSystem mLocomotionSystem;
		private readonly MetaSystemsContext mMetaSystemsContext;
		private readonly IRuntimeGrid mRuntimeGrid;
		private readonly ITriggerSystem mTriggerSystem;
		private readonly IGameworldInstance mGameworldInstance;
		/// <summary>
		/// Read once from the environment entity at construction. SpawnAgent indexes it by the
		/// spawn info's TeamId to find the agent's team.
		/// </summary>
		private readonly TeamInfoComponent mTeamInfoComponent;
		private readonly IWorldObjectSpawnService mWorldObjectSpawnService;

		/// <summary>
		/// Caches the instance's systems once. The gameworld instance must already expose its
		/// RuntimeGrid, factory, systems and an environment entity, because later changes to those
		/// properties are not picked up here.
		/// </summary>
		public EntityService(IGameworldInstance gameworldInstance)
		{
			mGameworldInstance = gameworldInstance;
			mRuntimeGrid = gameworldInstance.RuntimeGrid;
			mEntityFactory = gameworldInstance.EntityFactory;
			mLocomotionSystem = gameworldInstance.LocomotionSystem;
			mTriggerSystem = gameworldInstance.TriggerSystem;
			mMetaSystemsContext = gameworldInstance.MetaSystemsContext;
			mActivitySystem = gameworldInstance.ActivitySystem;
			mEntitySystem = gameworldInstance.MetaSystemsContext.EntitySystem;
			mTeamInfoComponent = gameworldInstance.EnvironmentEntity.GetComponent<TeamInfoComponent>();
			// Built here from the inventory system and the entity factory. It is used only by the
			// world-object-definition overload of CreateFromTemplateAndSpawnWorldObject.
			mWorldObjectSpawnService = new WorldObjectSpawnService(mGameworldInstance.MetaSystemsContext.InventorySystem, mEntityFactory);
		}

		/// <summary>
		/// Adds no components. It only announces the entity, with the logic spawn event first and
		/// the visualization event second.
		/// </summary>
		public LogicSpawnResult SpawnWorldMapNode(Entity entity)
		{
			Publish(new EntitySpawnedEvent { Entity = entity });
			Publish(new EntitySpawnVisualizationEvent { Entity = entity });
			return new LogicSpawnResult(entity);
		}

		/// <summary>
		/// Publishes one MovingEvent per entity, built from its current agent grid position and
		/// default LocomotionParameters. An empty list publishes nothing.
		/// </summary>
		public void PublishSpawnMoveEvents(List<Entity> spawnedEntities)
		{
			foreach (var spawnedEntity in spawnedEntities)
				Publish(new MovingEvent(spawnedEntity, spawnedEntity.GetAgentGridPosition(), new LocomotionParameters(), true));
		}

		/// <summary>
		/// An existing NodeGraphPositionComponent is kept, and graphNode is then not used.
		/// Otherwise the node id is attached and NodeGraphSystem.Update runs before the spawn
		/// events, so listeners see the entity already placed on the graph.
		/// </summary>
		public LogicSpawnResult SpawnWorldMapAgent(Entity entity, Metagameplay.NodeGraph.IGraphNode graphNode)
		{
			if (!entity.HasComponent<NodeGraphPositionComponent>())
			{
				entity.AddComponent(new NodeGraphPositionComponent { NodeId = graphNode.Id });
				mGameworldInstance.MetaSystemsContext.NodeGraphSystem.Update(entity);
			}

			Publish(new EntitySpawnedEvent { Entity = entity });
			Publish(new EntitySpawnVisualizationEvent { Entity = entity });
			return new LogicSpawnResult(entity);
		}

		/// <summary>
		/// The visual teardown event goes out while the entity is still registered with the entity
		/// system.
		/// </summary>
		public void DestroyEntity(Entity entity)
		{
			Publish(new DestroyAllVisualEntitiesEvent { Entity = entity });
			mEntitySystem.Unregister(entity);
		}

		public LogicSpawnResult SpawnMultiLootContainer(Entity entity, IntVector2D position)
		{
			// Added straight to the entity rather than through mEntitySystem.AddComponent, unlike
			// the components in the grid spawn methods.
			entity.AddComponent(new MultiLootIdentifierComponent { Position = position });
			Publish(new EntitySpawnedEvent { Entity = entity });
			Publish(new EntitySpawnVisualizationEvent { Entity = entity });

			return new LogicSpawnResult(entity);
		}

		/// <summary>
		/// Returns null, with no event published, when the factory yields no builder or no free
		/// grid position is found. Otherwise the order is: position, additional components, death
		/// activities, squad info, then the spawn event inside the collector. After the collector
		/// come the visualization event, the unit publish, the move, the perception update, the
		/// initial status effects and the spawn activities.
		/// </summary>
		public LogicSpawnResult SpawnAgent(SpawnGroupId spawngroupId, CharacterSpawnInfo spawnInfo, string spawnManagerTag, ITriggerActivityContext triggerActivityContext)
		{
			var metaSystemsContext = mMetaSystemsContext;
			var entitySystem = metaSystemsContext.EntitySystem;

			IAgentBuilder builder;
			IntVector2D potentialSpawnPosition;
			VisualizationUnit spawnVisualizationUnit;
			PerceptionResult perception;
			IVisualizationItem visualizationItem;


			using (var visualizationUnitCollector = new VisualizationUnitCollector(mGameworldInstance))
			{
				// The team comes from the cached TeamInfoComponent, indexed by the spawn info's
				// TeamId.
				var team = mTeamInfoComponent[spawnInfo.TeamId];
				builder = InitializeAgent(spawnInfo, team, spawngroupId, spawnManagerTag);
				if (builder == null)
					return null;
				var spawnViewDirection = spawnInfo.SpawnPosition.ViewDirection;
				try
				{
					// Reachability conditions are derived from the entity the builder produced, so
					// the free-position search depends on that agent's components.
					var linkValidConditions = PathfindingReachabilityCalculationStrategy.Instance.GetLinkValidConditions(builder.Entity);
					// May return a tile other than the requested SpawnPoint when that tile is
					// occupied. The multi-tile flag from the spawn info is passed along to the
					// search.
					potentialSpawnPosition = mRuntimeGrid.GetClosestFreePosition(spawnInfo.SpawnPosition.SpawnPoint, spawnInfo.IsMultiTileSpawn(), linkValidConditions);
				}
				catch (System.InvalidOperationException)
				{
					// The built entity is left without a position and no spawn event is published,
					// so callers must handle the null result.
					Logger.Default.Warning("SpawnCharacter.GetClosesFreePosition(): Failed! group: {0}, spawnInfo: {1}", spawngroupId, spawnInfo.SpawnPosition);
					return null;
				}
				// Uses the free position that was found, paired with the view direction from the
				// spawn info.
				entitySystem.AddComponent(builder.Entity, new PositionComponent(potentialSpawnPosition, spawnViewDirection));
				
				
				AddAdditionalComponents(builder.Entity, spawnInfo.AdditionalComponents);
				
				// Merges the spawn info's death activities with any the template already gave the
				// entity. It is called without an additional activity, so only the default death
				// animation activity is appended.
				AddDeathActivitiesComponent(builder.Entity, spawnInfo);

				var spawnedAgentEntity = builder.Entity;

				AIBehaviourConfigurationComponent aiBehaviourConfigurationComponent;
				if (builder.Entity.TryGetComponent(out aiBehaviourConfigurationComponent))
				{
					// The agent receives Copy() of the spawn info's squad info rather than the
					// spawn info's own instance.
					aiBehaviourConfigurationComponent.SquadInfo = spawnInfo.SquadSpawnInfo.Copy();
				}
				Publish(new EntitySpawnedEvent { Entity = spawnedAgentEntity });
				// The result is fetched before the using block disposes the collector and is
				// published only after EntitySpawnVisualizationEvent.
				spawnVisualizationUnit = visualizationUnitCollector.FetchResult();
			}
			Publish(new EntitySpawnVisualizationEvent { Entity = builder.Entity });
			mGameworldInstance.VisualizationPublisher.Publish(spawnVisualizationUnit);
			// Runs after the visualization is published, moving the entity to the position its
			// PositionComponent already holds.
			mLocomotionSystem.MoveEntity(builder.Entity, potentialSpawnPosition);

			// Perception is recalculated after the move so it reflects the final tile, and the
			// result is published as a visualization item.
			perception = mGameworldInstance.DetectionSystem.UpdatePerception(builder.Entity);
			visualizationItem = mGameworldInstance.VisualizationItemFactory.CreateDetectionSystemUpdateItem(perception);
			mGameworldInstance.VisualizationPublisher.Publish(visualizationItem);

			AddInitialStatusEffects(builder.Entity);

			// Spawn activities receive the requested SpawnPoint, not the free position chosen
			// above.
			RunSpawnActivities(builder.Entity, spawnInfo.SpawnPosition.SpawnPoint, triggerActivityContext);
			
			return new LogicSpawnResult(builder.Entity);
		}

		/// <summary>
		/// Each component goes through mEntitySystem. A null list throws NullReferenceException in
		/// foreach.
		/// </summary>
		private void AddAdditionalComponents(Entity entity, List<IInstantiableComponent> spawnInfoAdditionalComponents)
		{
			foreach (var componentBase in spawnInfoAdditionalComponents)
			{
				mEntitySystem.AddComponent(entity, componentBase);
			}
		}

		/// <summary>
		/// Like SpawnWorldMapNode, only publishes the two spawn events for an entity that is
		/// already built.
		/// </summary>
		public LogicSpawnResult SpawnInventoryItem(Entity entity)
		{
			Publish(new EntitySpawnedEvent { Entity = entity });
			Publish(new EntitySpawnVisualizationEvent { Entity = entity });
			return new LogicSpawnResult(entity);
		}

		/// <summary>
		/// Creates the entity from the definition's template, then adds a position with a zero view
		/// direction, the unique id and the definition's components, in that order.
		/// </summary>
		public LogicSpawnResult SpawnInteractiveObject(InteractiveObjectDefinition definition, ITriggerActivityContext triggerActivityContext)
		{
			VisualizationUnit spawnVisualizationUnit;
			Entity interactiveObjectEntity;

			using (var visualizationUnitCollector = new VisualizationUnitCollector(mGameworldInstance))
			{
				var spawnTemplate = mEntityFactory.GetEntityTemplate(definition.TemplateId);
				interactiveObjectEntity = mEntityFactory.CreateEntityFromTemplate(spawnTemplate);

				mEntitySystem.AddComponent(interactiveObjectEntity, new PositionComponent(definition.Position, IntVector2D.Zero));
				mEntitySystem.AddComponent(interactiveObjectEntity, new UniqueIdComponent { Id = definition.UnqiueId });
				SetupInteractiveObjectFromDefinition(interactiveObjectEntity, definition);

				Publish(new EntitySpawnedEvent { Entity = interactiveObjectEntity });
				spawnVisualizationUnit = visualizationUnitCollector.FetchResult();
			}
			Publish(new EntitySpawnVisualizationEvent { Entity = interactiveObjectEntity });
			mGameworldInstance.VisualizationPublisher.Publish(spawnVisualizationUnit);

			RunSpawnActivities(interactiveObjectEntity, definition.Position, triggerActivityContext);

			return new LogicSpawnResult(interactiveObjectEntity);
		}

		/// <summary>
		/// Adds the definition's state component first, then each additional component, all through
		/// mEntitySystem.
		/// </summary>
		public void SetupInteractiveObjectFromDefinition(Entity entity, InteractiveObjectDefinition definition)
		{
			mEntitySystem.AddComponent(entity, definition.InteractiveObjectStateComponent);
			foreach (var additionalComponent in definition.AdditionalComponents)
			{
				mEntitySystem.AddComponent(entity, additionalComponent);
			}
		}

		/// <summary>
		/// When the definition yields no entity, this returns a LogicSpawnResult holding null
		/// rather than null itself. The unique id is added before SpawnWorldObject, so that method
		/// records it in SpawnedUniqueIds.
		/// </summary>
		public LogicSpawnResult CreateFromTemplateAndSpawnWorldObject(WorldObjectDefinition definition)
		{
			var entity = mWorldObjectSpawnService.CreateItemFromWorldObjectDefinition(definition);
			if (entity != null)
			{
				entity.AddComponent(new UniqueIdComponent { Id = definition.UniqueId });
				return SpawnWorldObject(entity, definition.Position, new NullTriggerActivityContext());
			}
			return new LogicSpawnResult(null);
		}

		/// <summary>
		/// The environment's SpawnedWorldObjectsComponent is read only when the entity has a
		/// UniqueIdComponent. An entity without one is never recorded.
		/// </summary>
		public LogicSpawnResult SpawnWorldObject(Entity entity, IntVector2D position, ITriggerActivityContext triggerActivityContext)
		{
			VisualizationUnit spawnVisualizationUnit;
			using (var visualizationUnitCollector = new VisualizationUnitCollector(mGameworldInstance))
			{
				var spawnedEntitiesComponent = mGameworldInstance.EnvironmentEntity.GetComponent<SpawnedWorldObjectsComponent>();
				UniqueIdComponent idComponent;
				if (entity.TryGetComponent(out idComponent))
				{
					// The Contains check keeps each id in the list once. For example, spawning the
					// same id 12 twice still leaves a single entry of 12.
					if (!spawnedEntitiesComponent.SpawnedUniqueIds.Contains(idComponent.Id))
					{
						spawnedEntitiesComponent.SpawnedUniqueIds.Add(idComponent.Id);
					}
				}

				mEntitySystem.AddComponent(entity, new PositionComponent(position, IntVector2D.Zero));
				mEntitySystem.AddComponent(entity, new EntityOutlineTileComponent());
				
				Publish(new EntitySpawnedEvent { Entity = entity });
				spawnVisualizationUnit = visualizationUnitCollector.FetchResult();
			}

			// Unlike the other spawns, this sets SpawnInventoryItemAsWorldObject on the
			// visualization event.
			Publish(new EntitySpawnVisualizationEvent { Entity = entity, SpawnInventoryItemAsWorldObject = true });
			mGameworldInstance.VisualizationPublisher.Publish(spawnVisualizationUnit);

			RunSpawnActivities(entity, position, triggerActivityContext);

			return new LogicSpawnResult(entity);
		}

		/// <summary>
		/// Removes the position and outline components through mEntitySystem. No despawn event is
		/// published here, so the despawn comes from On(ComponentRemovedEvent) when that removal is
		/// reported.
		/// </summary>
		public void DespawnWorldObject(Entity entity)
		{
			mEntitySystem.RemoveComponents<PositionComponent>(entity);
			mEntitySystem.RemoveComponents<EntityOutlineTileComponent>(entity);
		}

		public LogicSpawnResult CreateFromTemplateAndSpawnWorldObject(int templateId, IntVector2D position,
		                                                              ITriggerActivityContext triggerActivityContext)
		{
			// Resolves the template by id and spawns the result at the given position with the
			// caller's trigger context.
			var entityTemplate = mEntityFactory.GetEntityTemplate(templateId);
			var entity = mEntityFactory.CreateEntityFromTemplate(entityTemplate);
			return SpawnWorldObject(entity, position, triggerActivityContext);
		}

		public void DespawnWorldMapAgent(Entity entity)
		{
			// Entity.RemoveComponents clears the component from both the active and the
			// deactivated sets. NodeGraphSystem.Update runs before the despawn event, which marks
			// the agent as not reactivatable.
			entity.RemoveComponents<NodeGraphPositionComponent>();
			mGameworldInstance.MetaSystemsContext.NodeGraphSystem.Update(entity);
			Despawn(entity, canBeReactivated: false);
		}

		/// <summary>
		/// Does nothing when the entity has no SpawnActivitiesComponent. Each activity is attempted
		/// in list order, and the TryRunActivity results are ignored.
		/// </summary>
		private void RunSpawnActivities(Entity entity, IntVector2D position, ITriggerActivityContext triggerActivityContext)
		{
			SpawnActivitiesComponent spawnActivitiesComponent;
			if (entity.TryGetComponent(out spawnActivitiesComponent))
			{
				foreach (var activity in spawnActivitiesComponent.Activities)
				{
					mActivitySystem.TryRunActivity(activity, triggerActivityContext, entity, position, null, null, 0);
				}
			}
		}

		public void On(ComponentDeactivatedEvent eventData)
		{
			// A deactivated position component despawns the entity with canBeReactivated true. The
			// matching reactivation handler below publishes the respawn.
			if (eventData.Component is IPositionComponent)
			{
				Despawn(eventData.Entity, true);
			}
		}

		public void On(ComponentReactivatedEvent<IPositionComponent> eventData)
		{
			Publish(new EntityRespawnedEvent { Entity = eventData.Entity });
		}

		public void On(ComponentRemovedEvent eventData)
		{
			// Removing a position component despawns the entity with canBeReactivated false,
			// unlike deactivation.
			if (eventData.Component is IPositionComponent)
			{
				Despawn(eventData.Entity, false);
			}
		}

		private void Despawn(Entity entity, bool canBeReactivated)
		{
			Publish(new EntityDespawnedEvent(entity, canBeReactivated));
		}

		public void On(EntityDiedEvent eventData)
		{
			var deadEntity = eventData.Entity;
			// A new DeathActivityRunner is built for each death event.
			new DeathActivityRunner(mGameworldInstance).Run(deadEntity);
		}

		private void AddDeathActivitiesComponent(Entity entity, CharacterSpawnInfo spawnInfo, ActivityRef additionalDeathActivity = null)
		{
			// Example: spawn info activities [A, B] with an existing component holding [C] become
			// [A, B, C, TriggerDeathAnimation], followed by the optional extra activity. The old
			// component is removed first and replaced by one new DeathActivitiesComponent.
			var deathActivities = spawnInfo.DeathActivities.ToList();
			DeathActivitiesComponent existingDeathActivities;
			if (mMetaSystemsContext.EntitySystem.TryGetComponent(entity, out existingDeathActivities))
			{
				var currentActivities = existingDeathActivities.Activities;
				deathActivities.AddRange(currentActivities);
				mMetaSystemsContext.EntitySystem.RemoveComponents<DeathActivitiesComponent>(entity);
			}

			var defaultRespawnReference = new ActivityRef { ActivityId = GameLogicIDs.Activities.TriggerDeathAnimation };
			deathActivities.Add(defaultRespawnReference);
			if (additionalDeathActivity != null)
			{
				deathActivities.Add(additionalDeathActivity);
			}
			mMetaSystemsContext.EntitySystem.AddComponent(entity, new DeathActivitiesComponent(deathActivities));
		}

		private void AddInitialStatusEffects(Entity entity)
		{
			InitialStatusEffectComponent initialStatusEffectComponent;
			if (!mMetaSystemsContext.EntitySystem.TryGetComponent(entity, out initialStatusEffectComponent))
			{
				return;
			}
			// Each status effect id gets its own context, with the id stored as a float under
			// StatusEffectId. ApplyStatusEffectToSource then runs with the entity as source at the
			// zero position.
			foreach (var statusEffectId in initialStatusEffectComponent.InitialStatusEffects)
			{
				var entries = new Dictionary<string, float>();
				entries.Add(GameLogic.TriggerActivity.ContextEntries.StatusEffectId, statusEffectId);
				var context = new TriggerActivityContext(entries, new Dictionary<string, string>());
				mActivitySystem.RunActivity(GameLogicIDs.TriggerActivities.ApplyStatusEffectToSource, context, entity, IntVector2D.Zero);
			}
		}

		/// <summary>
		/// Returns null when the factory cannot build the agent. Otherwise it attaches the team
		/// component and the spawn info component, which records the group and the spawn manager
		/// tag.
		/// </summary>
		private IAgentBuilder InitializeAgent(CharacterSpawnInfo spawnInfo, Team team, SpawnGroupId spawngroupId, string spawnManagerTag)
		{
			var agentBuilder = mEntityFactory.CreateAgentBuilder(spawnInfo, team);
			if (agentBuilder == null)
				return null;

			agentBuilder
				.AddTeamComponent(team)
				.AddCharacterSpawnInfoComponent(spawngroupId, spawnInfo, spawnManagerTag);
			return agentBuilder;
		}
		
		public void On(EntitySpawnedEvent eventData)
		{
			// Spawning clears any LastAttackedByComponent, so data from earlier attacks does not
			// carry over to the new spawn.
			ResetLastAttacked(eventData.Entity);
		}

		private void ResetLastAttacked(Entity entity)
		{
			LastAttackedByComponent lastAttackedByComponent;
			if (entity.TryGetComponent(out lastAttackedByComponent))
			{
				lastAttackedByComponent.Reset();
			}
		}

		public void On(PreGameworldInstanceDisposedEvent eventData)
		{
			// Only entities carrying IsPlayerAgentComponent get their battle map components
			// cleaned before the instance is disposed.
			foreach (var agent in mEntitySystem.GetEntitiesWithComponent<IsPlayerAgentComponent>())
			{
				mEntitySystem.CleanBattleMapComponents(agent);
			}
		}
	}
}
