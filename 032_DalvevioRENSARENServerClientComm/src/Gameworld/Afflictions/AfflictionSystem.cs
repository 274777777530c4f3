/*
 * Manages affliction states on entities. Add attaches an affliction component built from static
 * game data and initializes its state. EscalateToNextState, SetState and
 * DeescalateOrRemoveCompletely move that component between states through the state system, and
 * Remove detaches non-permanent ones. The event handlers publish an affliction update to
 * visualization whenever an affliction component is added, reactivated, changes state or is
 * removed.
 */
using System.Linq;
using Dalvevio.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Events;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Afflictions
{
    public class AfflictionSystem
        : IAfflictionSystem,
            IEventListener<ComponentAddedEvent<AfflictionStateComponent>>,
            IEventListener<ComponentReactivatedEvent<AfflictionStateComponent>>,
            IEventListener<StateChangeEvent>,
            IEventListener<ComponentRemovedEvent>
    {
        private readonly IGameworldInstance mGameworldInstance;

        public AfflictionSystem(IGameworldInstance instance)
        {
            mGameworldInstance = instance;
        }

        /// <summary>
        /// Returns true only when a next state exists and the change is requested. Null arguments,
        /// or an affliction already in its last state, return false with nothing changed.
        /// </summary>
        public bool EscalateToNextState(Entity entity, AfflictionStateComponent afflictionState)
        {
            if (entity == null || afflictionState == null)
            {
                return false;
            }

            IStateDefinition nextState = afflictionState.GetNextState();
            if (nextState != null)
            {
                mGameworldInstance.MetaSystemsContext.StateSystem.ChangeState(
                    entity,
                    afflictionState,
                    nextState.Id);
                return true;
            }

            return false;
        }

        public AfflictionStateComponent GetById(Entity entity, int id)
        {
            // Returns the first component with a matching AfflictionId, or null when the entity
            // has none.
            return entity.GetComponents<AfflictionStateComponent>()
                .FirstOrDefault(p => p.AfflictionId == id);
        }

        /// <summary>
        /// Jumps straight to stateId rather than stepping one state at a time; null arguments make
        /// it a no-op.
        /// </summary>
        public void SetState(
            Entity target,
            AfflictionStateComponent afflictionState,
            int stateId)
        {
            if (target == null || afflictionState == null)
            {
                return;
            }

            mGameworldInstance.MetaSystemsContext.StateSystem.ChangeState(
                target,
                afflictionState,
                stateId);
        }

        public void Remove(Entity entity, AfflictionStateComponent afflictionState)
        {
            // Permanent afflictions are silently kept, so callers cannot tell from this call
            // whether anything was removed.
            if (afflictionState.IsPermanent)
            {
                return;
            }

            // The current state is cleared while the component is still attached; only then is the
            // component itself removed.
            mGameworldInstance.MetaSystemsContext.StateSystem.RemoveCurrentState(
                entity,
                afflictionState);

            mGameworldInstance.MetaSystemsContext.EntitySystem.RemoveComponent(
                entity,
                afflictionState,
                true);
        }

        public AfflictionStateComponent Add(Entity entity, int afflictionId)
        {
            // Dead, despawned or in-shock entities get nothing and null is returned, so callers
            // must check the result.
            if (entity.IsAgentDeadOrDespawnedOrInShock())
            {
                return null;
            }

            AfflictionStateComponent afflictionDefinition =
                mGameworldInstance.StaticData.GameData.Afflicitions[afflictionId]
                    .InstantiateIfNecessary<AfflictionStateComponent>();
            // The component is attached before its state is initialized, and the same instance is
            // returned to the caller.
            mGameworldInstance.MetaSystemsContext.EntitySystem.AddComponent(
                entity,
                afflictionDefinition);

            mGameworldInstance.MetaSystemsContext.StateSystem.InitStateComponent(
                entity,
                afflictionDefinition);

            return afflictionDefinition;
        }

        #region event handling

        public void On(ComponentAddedEvent<AfflictionStateComponent> eventData)
        {
            mGameworldInstance.VisualizationItemFactory.PublishAfflictionUpdate(eventData.Entity);
        }

        public void On(ComponentReactivatedEvent<AfflictionStateComponent> eventData)
        {
            mGameworldInstance.VisualizationItemFactory.PublishAfflictionUpdate(eventData.Entity);
        }

        public void On(StateChangeEvent eventData)
        {
            if (eventData.Component is AfflictionStateComponent)
            {
                // The update is published inside a VisualizationUnitPublisher scope that ends when
                // the using block disposes it. The added and reactivated handlers publish without
                // such a scope.
                using (new VisualizationUnitPublisher(mGameworldInstance))
                {
                    mGameworldInstance.VisualizationItemFactory.PublishAfflictionUpdate(
                        eventData.Entity);
                }
            }
        }

        public void On(ComponentRemovedEvent eventData)
        {
            // ComponentRemovedEvent covers every component type, so only affliction components
            // trigger an update.
            if (eventData.Component is AfflictionStateComponent)
            {
                using (new VisualizationUnitPublisher(mGameworldInstance))
                {
                    mGameworldInstance.VisualizationItemFactory.PublishAfflictionUpdate(
                        eventData.Entity);
                }
            }
        }

        #endregion

        public void DeescalateOrRemoveCompletely(
            Entity entity,
            AfflictionStateComponent afflictionState)
        {
            if (entity == null || afflictionState == null)
            {
                return;
            }

            // Steps back one state when possible; from the first state it falls through to Remove
            // instead. Remove leaves a permanent affliction untouched, so a permanent affliction
            // in its first state does not change.
            IStateDefinition previousState = afflictionState.GetPreviousState();
            if (previousState != null)
            {
                mGameworldInstance.MetaSystemsContext.StateSystem.ChangeState(
                    entity,
                    afflictionState,
                    previousState.Id);
            }
            else
            {
                Remove(entity, afflictionState);
            }
        }
    }
}
