using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.Events;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.VisualizationFeedback;
using Dalvevio.Events;
using RENSAREN.Core.Compatibility.Components;
using RENSAREN.Core.Compatibility.Logging;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Systems
{
	/// <summary>
	/// Controls the status value transition for the TIME_OF_DAY status value while moving.
	/// </summary>
	public class DayNightCycleSystem : IDayNightCycleSystem,
									   IEventListener<TurnPhaseChangedEvent>,
	                                   IEventListener<PreGameworldInstanceDisposedEvent>,
									   IEventListener<GameworldInstanceCreatedEvent>,
		                               IEventListener<GameworldInstanceDisposedEvent>,
									   IEventListener<StatusValueChangedEvent>,
									   IEventListener<EntitySpawnedEvent>,
									   IEventListener<ComponentAddedEvent<InteractiveDayNightComponent>>,
									   IEventListener<ComponentAddedEvent<NightOpsComponent>>,
		                               IEventListener<ComponentAddedEvent<LightSensitiveComponent>>,
									   IEventListener<ComponentRemovedEvent>
	{
		/// <summary>
		/// Value from 0 - 24
		/// </summary>
		private const int STATUSVALUE_TIME_OF_DAY = 0x190004;
		/// <summary>
		/// Hours added to TIME_OF_DAY on each WorldMapTick turn phase.
		/// </summary>
		private const int STATUSVALUE_TIME_PER_WORLDMAP_TICK = 0x190005;

		/// <summary>
		/// Null until GameworldInstanceCreatedEvent and again after GameworldInstanceDisposedEvent;
		/// handlers that can fire outside that window return early on null.
		/// </summary>
		private IGameworldInstance mGameworldInstance;
		/// <summary>
		/// While false, spawned entities get only their status effects, not an object state update;
		/// ApplyInitialDayNightCycle later updates all of them at once.
		/// </summary>
		private bool mInitialDayNightCycleApplied;

		public void On(ComponentAddedEvent<InteractiveDayNightComponent> eventData)
		{
			// the system is not registered to the current gameworld instance yet.
			if (mGameworldInstance == null)
				return;

			// This event can be triggered when the gameworld instance is created and the environment data gets loaded.
			UpdateInteractiveDayNightEntity(eventData.Entity, eventData.Component, GetTimeOfDay());
		}

		/// <summary>
		/// Unlike the other handlers this does not check for a null instance, so it expects spawns
		/// only while a gameworld instance is set.
		/// </summary>
		public void On(EntitySpawnedEvent eventData)
		{
			var currentTime = GetTimeOfDay();
			ApplyDayNightDefinition(eventData.Entity, currentTime);

			// Before the initial cycle is applied, the interactive state is left for
			// ApplyInitialDayNightCycle.
			if (mInitialDayNightCycleApplied && eventData.Entity.TryGetComponent(out InteractiveDayNightComponent interactiveDayNightComponent))
			{
				UpdateInteractiveDayNightEntity(eventData.Entity, interactiveDayNightComponent, currentTime);
			}
		}

		public void On(GameworldInstanceCreatedEvent eventData)
		{
			mGameworldInstance = eventData.GameworldInstance;
		}

		public void ApplyInitialDayNightCycle()
		{
			// Set first so that entities spawned while updating also receive their state.
			mInitialDayNightCycleApplied = true;
			float currentTime = GetTimeOfDay();
			UpdateInteractiveDayNightEntities(currentTime);

			// Instant, so the starting time shows without a transition.
			UpdateVisualDayNightCycle(currentTime, true);
		}

		public void On(PreGameworldInstanceDisposedEvent eventData)
		{
			// Runs before disposal, while the entity system can still remove components.
			RemoveRuntimeAddedComponents();
			mInitialDayNightCycleApplied = false;
		}

		public void On(GameworldInstanceDisposedEvent eventData)
		{
			mGameworldInstance = null;
		}

		/// <summary>
		/// Updates InteractiveObjectStates when TIME_OF_DAY is changed.
		/// TIME_OF_DAY is changed by the moving system while the player is moving.
		/// </summary>
		public void On(StatusValueChangedEvent eventData)
		{
			// the system is not registered to the current gameworld instance yet.
			if (mGameworldInstance == null)
				return;

			Entity campaignEntity = mGameworldInstance.CampaignEntity;
			// Reacts only to TIME_OF_DAY on the campaign entity; the same ID on other entities is
			// ignored.
			if (eventData.Entity == campaignEntity && eventData.StatusValueModification.ID == STATUSVALUE_TIME_OF_DAY)
			{
				// Updates the visuals and the interactive object states.
				UpdateVisualDayNightCycle(eventData.StatusValueModification.Value);
				UpdateInteractiveDayNightEntities(eventData.StatusValueModification.Value);
			}
		}

		public void On(TurnPhaseChangedEvent eventData)
		{
			// the system is not registered to the current gameworld instance yet.
			if (mGameworldInstance == null)
				return;

			TurnPhase newTurnPhase = eventData.NewPhase;
			if (newTurnPhase == TurnPhase.WorldMapTick)
			{
				AdvanceTimeOfDay();
			}
		}

		/// <summary>
		/// N.b.: This method is called when the gameworld instance is disposed. This code should take place at the end of a quest.
		/// </summary>
		private void RemoveRuntimeAddedComponents()
		{
			// Removes status effects that ApplyDayNightDefinition added to entities.
			EntitySystem entitySystem = mGameworldInstance.MetaSystemsContext.EntitySystem;
			foreach (KeyValuePair<Entity, DayNightCycleRuntimeComponent> pair in entitySystem.GetEntitiesAndComponent<DayNightCycleRuntimeComponent>())
			{
				Entity entity = pair.Key;
				DayNightCycleRuntimeComponent dayNightCycleRuntimeComponent = pair.Value;
				foreach (IComponent component in dayNightCycleRuntimeComponent.RuntimeAddedComponents)
				{
					entitySystem.RemoveComponent(entity, component, true);
				}
				// Cleared so the same components are not removed twice.
				dayNightCycleRuntimeComponent.RuntimeAddedComponents.Clear();
			}
		}

		private float GetTimeOfDay()
		{
			// Defaults to 0 when TIME_OF_DAY is not set.
			return mGameworldInstance.CampaignEntity.GetComponent<StatusValueContainer>().GetByIdOrReturnDefault(STATUSVALUE_TIME_OF_DAY, 0);
		}

		/// <summary>
		/// General way to change the background shader time value.
		/// Does not access InteractiveObjectStates.
		/// </summary>
		private void UpdateVisualDayNightCycle(float timeOfDay, bool instant = false)
		{
			IVisualizationItem visualization = mGameworldInstance.VisualizationItemFactory.CreateUpdateDayNightCycleVisualizationItem(timeOfDay, instant);
			mGameworldInstance.VisualizationPublisher.Publish(visualization);
		}

		private void UpdateInteractiveDayNightEntities(float timeOfDay)
		{
			// Get all entities with components of class DayNightComponents for each one check the current time and update its state
			foreach (KeyValuePair<Entity, InteractiveDayNightComponent> pair in mGameworldInstance.MetaSystemsContext.EntitySystem.GetEntitiesAndComponent<InteractiveDayNightComponent>())
			{
				Entity entity = pair.Key;
				InteractiveDayNightComponent component = pair.Value;
				UpdateInteractiveDayNightEntity(entity, component, timeOfDay);
			}
		}

		/// <summary>
		/// Applies the first daytime state whose range contains timeOfDay; later matches are
		/// ignored.
		/// </summary>
		private void UpdateInteractiveDayNightEntity(Entity entity, InteractiveDayNightComponent component, float timeOfDay)
		{
			// Update interactive object state to correct state for current time
			if (entity.TryGetComponent(out InteractiveObjectStateComponent interactiveObjectStateComponent))
			{
				foreach (InteractiveDayNightComponent.DaytimeState state in component.States)
				{
					if (Gameworld.StaticGameData.DayNightCycleData.IsInRange(state.From, state.To, timeOfDay))
					{
						// A missing current state is treated as state 0.
						int fromState = interactiveObjectStateComponent.CurrentState == null ? 0 : interactiveObjectStateComponent.CurrentState.Id;
						// From state 0 there is no visible previous state, so every state visual
						// is cleared first.
						if (fromState == 0)
						{
							var clearAllInteractiveObjectStates = new VisualizationQueue("")
								.Then(mGameworldInstance.VisualizationItemFactory.ClearAllInteractiveObjectStates(entity)
							);
							mGameworldInstance.VisualizationPublisher.Publish(clearAllInteractiveObjectStates);
						}
						// Logical state change happens before the visual transition is published.
						mGameworldInstance.MetaSystemsContext.StateSystem.ChangeState(entity, interactiveObjectStateComponent, state.InteractiveObjectState);
						
						IVisualizationQueue visualizationQueue = new VisualizationQueue("")
							
							.Then(mGameworldInstance.VisualizationItemFactory.CreateSetInteractiveObjectStateVisible(entity, fromState, false))
							.Then(mGameworldInstance.VisualizationItemFactory.CreateInteractiveObjectTransition(entity, fromState, state.InteractiveObjectState))
							.Then(mGameworldInstance.VisualizationItemFactory.CreateSetInteractiveObjectStateVisible(entity, state.InteractiveObjectState, true))
							;
						mGameworldInstance.VisualizationPublisher.Publish(visualizationQueue);
						// Stops after the first matching range.
						return;
					}
				}
			}
			else
			{
				Logger.Default.Error($"{nameof(DayNightCycleSystem)}: {entity} has a {nameof(InteractiveDayNightComponent)} but no {nameof(InteractiveObjectStateComponent)}. Cannot change state!");
			}
		}

		/// <summary>
		/// Wraps once past 24, e.g. 22 plus 3 gives 25, stored as 1, so the delta applied is -21.
		/// </summary>
		private void AdvanceTimeOfDay()
		{
			Entity campaignEntity = mGameworldInstance.CampaignEntity;
			StatusValueContainer statusValueContainer = campaignEntity.GetComponent<StatusValueContainer>();

			float timeOfDay = statusValueContainer.GetByIdOrReturnDefault(STATUSVALUE_TIME_OF_DAY, 0);
			float timePerWorldmapTick = statusValueContainer.GetByIdOrReturnDefault(STATUSVALUE_TIME_PER_WORLDMAP_TICK, 0);

			float newTimeOfDay = timeOfDay + timePerWorldmapTick;
			// A step of 24 or more wraps only once, so the result can still be 24 or above.
			if (newTimeOfDay >= 24f)
				newTimeOfDay -= 24f;

			// Applied as a delta, so the StatusValueChangedEvent handler sees the new value and
			// updates the visuals.
			mGameworldInstance.MetaSystemsContext.StatusValueSystem.ApplyDelta(campaignEntity, STATUSVALUE_TIME_OF_DAY, newTimeOfDay - timeOfDay);
		}

		/// <summary>
		/// Adds the status effects that the definition for the current time lists, recording them
		/// for later removal.
		/// </summary>
		private void ApplyDayNightDefinition(Entity entity, float timeOfDay)
		{
			// If there is no runtime component, we don't want to add something from this component.
			if (!entity.TryGetComponent(out DayNightCycleRuntimeComponent runtimeComponent))
				return;

			// Picks the definition for the given time; null is logged and nothing is added.
			DayNightCycleDefinition dayNightCycleDefinition = mGameworldInstance.StaticData.GameData.DayNightCycle.GetForTime(timeOfDay);
			if (dayNightCycleDefinition == null)
			{
				Logger.Default.Error($"{nameof(DayNightCycleSystem)}.{nameof(ApplyDayNightDefinition)}(entity: {entity}): No DayNightCycleDefinition found for {timeOfDay}");
				return;
			}

			foreach (DayNightCycleDefinition.EntityStatusEffects entityStatusEffects in dayNightCycleDefinition.StatusEffects)
			{
				if (entityStatusEffects.Condition != null)
				{
					// The entity is both source and executing entity, so conditions test it
					// against itself.
					var activityParameters = new ActivityParametersBuilder()
						.WithSource(entity)
						.WithExecutingEntity(entity)
						.WithGameworldInstance(mGameworldInstance)
						.Build();
					var context = new EntityCalculationParameters(
						entity,
						activityParameters
					);
					// A condition that is not met skips only this group of effects.
					if (!entityStatusEffects.Condition.IsFulfilledBy(context))
						continue;
				}

				foreach (int statusEffectId in entityStatusEffects.StatusEffectIds)
				{
					StatusEffectComponent statusEffectComponent = mGameworldInstance.StatusEffectSystem.AddStatusEffect(entity, statusEffectId);
					// Recorded so that a later update or disposal can remove it.
					runtimeComponent.RuntimeAddedComponents.Add(statusEffectComponent);
				}
			}
		}

		public void On(ComponentAddedEvent<NightOpsComponent> eventData)
		{
			UpdateDayNightForEntity(eventData.Entity);
		}

		public void On(ComponentAddedEvent<LightSensitiveComponent> eventData)
		{
			UpdateDayNightForEntity(eventData.Entity);
		}

		/// <summary>
		/// Only NightOps and LightSensitive removals change which effects apply.
		/// </summary>
		public void On(ComponentRemovedEvent eventData)
		{
			if (eventData.Component is NightOpsComponent || eventData.Component is LightSensitiveComponent)
			{
				UpdateDayNightForEntity(eventData.Entity);
			}
		}

		/// <summary>
		/// If the NightOps or LightSensitive was added/removed afterwards, we need to check if the status effects are still valid.
		/// </summary>
		private void UpdateDayNightForEntity(Entity entity)
		{
			// the system is not registered to the current gameworld instance yet.
			if (mGameworldInstance == null)
				return;
			
			// If there is no runtime component, we don't want to add something from this component.
			float currentTime = GetTimeOfDay();
			// The old effects are removed before the new ones are added, so no effect is added
			// twice.
			if (entity.TryGetComponent(out DayNightCycleRuntimeComponent runtimeComponent))
			{
				EntitySystem entitySystem = mGameworldInstance.MetaSystemsContext.EntitySystem;
				foreach (IComponent component in runtimeComponent.RuntimeAddedComponents)
				{
					entitySystem.RemoveComponent(entity, component, true);
				}
				runtimeComponent.RuntimeAddedComponents.Clear();
			}

			// Returns at once when the entity has no runtime component.
			ApplyDayNightDefinition(entity, currentTime);
		}
	}
}
