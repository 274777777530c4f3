/*
 * Keeps an entity's status effects in step with the StatusEffectComponents it carries. When such a
 * component is added, each of the sub-components it defines is instantiated and attached to the
 * entity, its stat modifiers are attached, and its OnEnter activity runs. When the component is
 * removed, those exact instances are taken off again, the modifiers are detached and OnExit runs.
 * Both paths then publish a visualization item that lists the entity's current status effects.
 * Died and despawned events are received but do nothing.
 */
using System.Linq;
using Dalvevio.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.StaticGameData;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Trigger;
using Component = Dalvevio.RENSAREN.ServerClientCommons.Definitions.IInstantiableComponent;
using StatusEffectComponent = Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.StatusEffectComponent;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld
{
    public class StatusEffectSystem : IStatusEffectSystem, IEventSystemInterest,
                                      IEventListener<ComponentAddedEvent<StatusEffectComponent>>,
                                      IEventListener<ComponentRemovedEvent>,
                                      IEventListener<EntityDiedEvent>,
                                      IEventListener<EntityDespawnedEvent>
    {
        private readonly IActivitySystem mActivitySystem;
        private readonly EntitySystem mEntitySystem;
        private readonly IGameworldInstance mGameworldInstance;
        /// <summary>
        /// Supplies the status effect definitions, looked up by numeric id.
        /// </summary>
        private readonly IStaticData mStatictData;

        public StatusEffectSystem(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
        {
            mEntitySystem = entitySystem;
            mGameworldInstance = gameworldInstance;
            mStatictData = gameworldInstance.StaticData;
            mActivitySystem = gameworldInstance.ActivitySystem;
        }

        public void On(ComponentAddedEvent<StatusEffectComponent> eventData)
        {
            AddStatusEffect(eventData.Entity, eventData.Component);
        }

        public void On(ComponentRemovedEvent eventData)
        {
            var statusEffectComponent = eventData.Component as StatusEffectComponent;
            if (statusEffectComponent != null)
            {
                RemoveStatusEffect(eventData.Entity, statusEffectComponent);
            }
        }

        public void On(EntityDespawnedEvent eventData)
        {
        }


        public void On(EntityDiedEvent eventData)
        {
        }

        /// <summary>
        /// Only the definition lookup, instantiation and component add happen here; runtime
        /// components, modifiers and OnEnter are handled in the component-added handler. The
        /// returned component is the instance that was attached, so callers can remove that same
        /// instance later.
        /// </summary>
        public StatusEffectComponent AddStatusEffect(Entity entity, int statusEffectId)
        {
            var statusEffect = mStatictData.GameData.StatusEffects[statusEffectId].InstantiateIfNecessary();
            mEntitySystem.AddComponent(entity, statusEffect);
            return statusEffect;
        }

        private void AddStatusEffect(Entity entity, StatusEffectComponent statusEffectComponent)
        {
            // Each instantiated copy is recorded in RuntimeComponents, so removal can take off the
            // same instances even though the definitions in Components stay untouched.
            foreach (Component statusEffectRuntimeComponent in statusEffectComponent.Components)
            {
                Component runtimeComponent = statusEffectRuntimeComponent.InstantiateIfNecessary();
                statusEffectComponent.RuntimeComponents.Add(runtimeComponent);
                mEntitySystem.AddComponent(entity, runtimeComponent);
            }
            StatusValueContainer statusValueContainer;
            // Modifiers are attached only if the entity has a StatusValueContainer; removal checks
            // the same condition before detaching.
            if (statusEffectComponent.Modifiers != null && entity.TryGetComponent(out statusValueContainer))
            {
                mGameworldInstance.MetaSystemsContext.StatusValueSystem.Attach(entity,
                                                          statusEffectComponent.Modifiers);
            }
            if (statusEffectComponent.OnEnter != null)
            {
                // OnEnter runs with the affected entity as both source and target, at its current
                // grid position.
                mActivitySystem.RunActivity(statusEffectComponent.OnEnter, NullTriggerActivityContext.Instance,
                                           entity, entity.GetAgentGridPosition(), null, null, 0);
            }
            
            PublishStatusEffectsChanged(entity);
        }

        private void PublishStatusEffectsChanged(Entity entity)
        {
            // The published list covers all status effects on the entity, not only the one that
            // changed.
            var statusEffects = entity.GetComponents<StatusEffectComponent>().ToList();
            mGameworldInstance.VisualizationPublisher.Publish(
                mGameworldInstance.VisualizationItemFactory.CreateUpdateStatusEffectsVisualizationItem(entity,
                                                                                                       statusEffects));
        }

        private void RemoveStatusEffect(Entity entity, StatusEffectComponent statusEffectComponent)
        {
            foreach (Component statusEffectRuntimeComponent in statusEffectComponent.RuntimeComponents)
            {
                mEntitySystem.RemoveComponent(entity, statusEffectRuntimeComponent, true);
            }
            // The list is cleared so that an instance added again later starts with no recorded
            // runtime components.
            statusEffectComponent.RuntimeComponents.Clear();

            StatusValueContainer statusValueContainer;
            if (statusEffectComponent.Modifiers != null && entity.TryGetComponent(out statusValueContainer))
            {
                mGameworldInstance.MetaSystemsContext.StatusValueSystem.Detach(entity,
                                                          statusEffectComponent.Modifiers);
            }
            if (statusEffectComponent.OnExit != null)
            {
                // Unlike OnEnter, OnExit also passes the entity in the fifth argument.
                mActivitySystem.RunActivity(statusEffectComponent.OnExit, NullTriggerActivityContext.Instance,
                                           entity, entity.GetAgentGridPosition(), entity, null, 0);
            }
            
            PublishStatusEffectsChanged(entity);
        }
    }
}
