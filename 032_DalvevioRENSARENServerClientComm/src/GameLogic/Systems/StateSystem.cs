/*
 * Drives state machines held in StateComponents. A change looks up the target state, runs the
 * current state's exit activities, reverts that state by removing its runtime components and
 * detaching its modifiers, runs the matching transition activities, applies the new state and runs
 * its enter activities. Each change is recorded in a StateChanges object and announced with a
 * StateChangeEvent. ChangeState calls that arrive while a change on the same component is running
 * are queued per component and replayed afterwards. Components get their initial state on spawn,
 * when the mission is ready, and when added after that, until the gameworld instance is about to
 * be disposed.
 */
using Dalvevio.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Events;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using Dalvevio.RENSAREN.ServerClientCommons.Trigger;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using System.Collections.Generic;
using System.Linq;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Systems
{
    /// <summary>
    /// Result record of one state change or removal, filled in by RevertState, the transition
    /// lookup and ApplyState, and carried on the StateChangeEvent.
    /// </summary>
    public class StateChanges
    {
        public StateComponent AffectedComponent;
        /// <summary>
        /// Null unless a state was actually applied, so a removal, an unknown id or a re-request of
        /// the current state leaves it null.
        /// </summary>
        public int? NewStateId;
        /// <summary>
        /// The first transition whose From and To match the old and new ids; it is set even when no
        /// ActivitySystem is present to run its activities.
        /// </summary>
        public StateComponent.Transition StateTransition;
        public List<IInstantiableComponent> AddedComponents = new List<IInstantiableComponent>();
        /// <summary>
        /// Holds both detachments and attachments in the order they happened: the old state's
        /// detachments come first, then the new state's attachments.
        /// </summary>
        public List<StatusValueModification> Modifications = new List<StatusValueModification>();
        public List<IInstantiableComponent> RemovedComponents = new List<IInstantiableComponent>();

        public StateChanges(StateComponent component)
        {
            this.AffectedComponent = component;
        }
    }

    public class StateSystem : AnEventPublisher, IStateSystem, 
        IEventListener<ComponentAddedEvent<StateComponent>>, 
        IEventListener<LogicMissionReadyEvent>,
        IEventListener<EntitySpawnedEvent>,
        IEventListener<PreGameworldInstanceDisposedEvent>,
        IEventListener<ComponentDeactivatedEvent<StateComponent>>,
        IEventListener<ComponentReactivatedEvent<StateComponent>>
    {
        private readonly EntitySystem mEntitySystem;
        private readonly IStatusValueSystem mStatusValueSystem;
        /// <summary>
        /// Gates initialization through ComponentAddedEvent. It is false until
        /// LogicMissionReadyEvent has initialized all existing stateful entities, and
        /// PreGameworldInstanceDisposedEvent sets it back to false.
        /// </summary>
        private bool mAllowComponentInitialization = false;

        /// <summary>
        /// Busy marker and queue per component: an entry is present while a change on that
        /// component is being executed, and its queue holds the state ids requested meanwhile.
        /// </summary>
        private Dictionary<StateComponent, Queue<int>> mChangeStateDictionary = new Dictionary<StateComponent, Queue<int>>();

        public StateSystem(EntitySystem system, IStatusValueSystem statusValueSystem)
        {
            this.mEntitySystem = system;
            this.mStatusValueSystem = statusValueSystem;
        }

        public void On(ComponentAddedEvent<StateComponent> eventData)
        {
            if (mAllowComponentInitialization)
            {
                this.InitStateComponent(eventData.Entity, eventData.Component);
            }
        }

        public void On(LogicMissionReadyEvent eventData)
        {
            // Uses the entity system of the instance carried by the event, not mEntitySystem, to
            // find every entity with a StateComponent.
            var statefulEntities = eventData.GameworldInstance.MetaSystemsContext.EntitySystem.Query(p => p.HasComponent<StateComponent>());

            // All initial state changes run inside one VisualizationUnitPublisher scope, which is
            // disposed when the loop ends.
            using (new VisualizationUnitPublisher(eventData.GameworldInstance))
            {
                foreach (var entity in statefulEntities)
                {
                    this.InitStates(entity);
                }
            }

            // Set only after the bulk pass, so the ComponentAddedEvent handler does not initialize
            // components while that pass is still running.
            mAllowComponentInitialization = true;
        }

        public IActivitySystem ActivitySystem { get; set; }

        /// <summary>
        /// Spawned entities are initialized regardless of mAllowComponentInitialization.
        /// </summary>
        public void On(EntitySpawnedEvent eventData)
        {
            this.InitStates(eventData.Entity);
        }
        
        public void On(PreGameworldInstanceDisposedEvent eventData)
        {
            mAllowComponentInitialization = false;
        }

        /// <summary>
        /// Suspends the current state's effects without touching CurrentState: its runtime
        /// components are deactivated and its modifiers detached, so reactivation can restore both.
        /// </summary>
        public void On(ComponentDeactivatedEvent<StateComponent> eventData)
        {
            foreach (var runtimeComponent in eventData.Component.RuntimeComponents)
            {
                mEntitySystem.DeactivateComponent<IInstantiableComponent>(eventData.Entity, runtimeComponent);
            }

            StatusValueModifier[] modifiers = eventData.Component.CurrentState?.Modifiers;
            if (modifiers != null)
            {
                mStatusValueSystem.Detach(eventData.Entity, modifiers);
            }
        }

        /// <summary>
        /// Mirror of the deactivation handler: reactivates the same runtime components and
        /// reattaches the current state's modifiers.
        /// </summary>
        public void On(ComponentReactivatedEvent<StateComponent> eventData)
        {
            foreach (var runtimeComponent in eventData.Component.RuntimeComponents)
            {
                mEntitySystem.ReactivateComponent<IInstantiableComponent>(eventData.Entity, runtimeComponent);
            }

            StatusValueModifier[] modifiers = eventData.Component?.CurrentState?.Modifiers;
            if (modifiers != null)
            {
                mStatusValueSystem.Attach(eventData.Entity, modifiers);
            }
        }

        /// <summary>
        /// Sets the given component back to its 'empty' state. Any state changes will publish a StateChangeEvent.
        /// </summary>
        public StateChanges RemoveCurrentState(Entity entity, StateComponent component)
        {
            // Unlike ChangeState, this skips the per-component queue and runs at once, even while
            // a change on the component is in progress.
            var changes = new StateChanges(component);
            var stateChangeEvent = new StateChangeEvent
            {
                Entity = entity,
                Component = component,
                NewState = null,
                StateChanges = changes
            };

            if (component.CurrentState != null)
            {
                stateChangeEvent.OldState = component.CurrentState;
                // The transition lookup uses 0 as the target id, so a Transition with To == 0
                // defines what runs when a state is cleared. Here the activities run before the
                // revert, the reverse of the order in ChangeStateInternal.
                TryToExecuteStateTransitionActivity(entity, component, 0, component.CurrentState.Id, changes);
                RevertState(entity, component, component.CurrentState, changes);
            }

            // The event is published even when the component had no state, and OldState is then
            // left null.
            component.CurrentState = null;
            this.Publish(stateChangeEvent);

            return changes;
        }



        /// <summary>
        /// Changes the state of the given component to the one specified by the given state id.
        /// If the state with the given id contains runtime components, they will be created, attached to the entity
        /// and added to the component's list of runtime components. 
        /// 
        /// So always get the runtime components, this function returns, if needing them afterwards.
        /// The runtime components to each state get reverted when changing back from the new state you are setting.
        ///  
        /// Likewise, status value modifiers get attached and detached.
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="component"></param>
        /// <param name="newStateId"></param>
        public StateChanges ChangeState(Entity entity, StateComponent component, int newStateId)
        {
            // An entry means a change on this component is already executing, for example a call
            // made during that change. The id is queued and null is returned, so callers must
            // handle a null result.
            if (this.mChangeStateDictionary.TryGetValue(component, out Queue<int> stateQueue))
            {
                // changeState on entity is already in progress, so add it to the queue
                this.mChangeStateDictionary[component].Enqueue(newStateId);
                return null;
            }
            else
            {
                // The empty queue marks the component as busy. ExecuteQueuedStateChange removes
                // the entry once the queue is drained.
                this.mChangeStateDictionary.Add(component, new Queue<int>());
            }
            
            // Only the first change's StateChanges is returned. Changes replayed from the queue
            // are reported only through their StateChangeEvents.
            return this.ChangeStateInternal(entity, component, newStateId);
        }

        /// <summary>
        /// The internal ChangeState-Method containing the actual execution of the state change.
        /// </summary>
        /// <param name="entity">The entity containing the given component to change states</param>
        /// <param name="component">The state component in which state  is to be changed</param> 
        /// <param name="newStateId">The id of the new target state</param>
        private StateChanges ChangeStateInternal(Entity entity, StateComponent component, int newStateId)
        {
            // get the new state and make general tests whether this state change can be executed
            IStateDefinition newState = component.GetState(newStateId);
            var changes = new StateChanges(component);
            // 0 stands for no current state, and transitions out of the empty state must use From
            // == 0.
            var oldStateId = 0;
            IStateDefinition oldState = component.CurrentState;
            if (component.CurrentState != null)
            {
                oldStateId = component.CurrentState.Id;
            }
            // new state cant be applied
            if (newState == null)
            {
                // An unknown id yields an empty StateChanges but still drains the queue, so later
                // queued requests still run.
                this.ExecuteQueuedStateChange(entity, component);
                return changes;
            }
            // run exit priority activities
            this.StateExitActivity(entity, component, newStateId, oldStateId);

            if (component.CurrentState != null)
            {
                // target state already applied
                if (component.CurrentState.Id == newStateId)
                {
                    this.ExecuteQueuedStateChange(entity, component);
                    return changes;
                }

                // otherwise revert the current state
                this.RevertState(entity, component, component.CurrentState, changes);
            }

            // run the transition activities
            this.TryToExecuteStateTransitionActivity(entity, component, newStateId, oldStateId, changes);

            // CurrentState is still null here unless something during the transition activities
            // set it. In that case the new state is not applied and enter activities are skipped.
            if (component.CurrentState == null)
            {
                // apply new state to the state packed entity
                this.ApplyState(entity, component, oldState, newState, changes);
                // run enter priority activities
                this.StateEnterActivity(entity, component, newStateId, oldStateId);
            }

            // Each queued change runs as a nested ChangeStateInternal call, which drains the rest
            // of the queue when it finishes.
            this.ExecuteQueuedStateChange(entity, component);

            return changes;
        }

        /// <summary>
        /// Skips queued ids of 0, drops the component's entry once its queue is empty, then runs
        /// the next id. Example: for queue [0, 5, 7] it dequeues 0 and 5, keeps the entry because 7
        /// remains, and runs 5. That run returns here, dequeues 7, removes the entry and runs 7.
        /// Because the entry is removed before the last id runs, a ChangeState call made during
        /// that last change executes at once instead of being queued.
        /// </summary>
        private void ExecuteQueuedStateChange(Entity entity, StateComponent component)
        {
            if (this.mChangeStateDictionary.TryGetValue(component, out Queue<int> stateQueue))
            {
                var nextState = 0;
                while (nextState == 0 && stateQueue.Count > 0)
                {
                    nextState = stateQueue.Dequeue();
                }
                if (stateQueue.Count == 0)
                {
                    this.mChangeStateDictionary.Remove(component);
                }
                if (nextState != 0)
                {
                    this.ChangeStateInternal(entity, component, nextState);
                }
            }
        }

        /// <summary>
        /// A null entity or component is ignored, and a component that already has a state keeps
        /// it. The change goes through ChangeState, so it is queued if this component is already
        /// changing.
        /// </summary>
        public void InitStateComponent(Entity entity, StateComponent component)
        {
            if (entity == null || component == null)
            {
                return;
            }

            if (component.CurrentState == null)
            {
                this.ChangeState(entity, component, component.InitialStateId);
            }
        }

        /// <summary>
        /// Each activity runs with NullTriggerActivityContext at the entity's agent grid position.
        /// </summary>
        private void StateExitActivity(Entity entity, StateComponent component, int newStateId, int currentStateID)
        {
            if (component.CurrentState != null &&
                component.CurrentState.OnStateExit != null && currentStateID != newStateId)
            {
                foreach (var activity in component.CurrentState.OnStateExit)
                {
                    ITriggerActivityContext triggerActivityContext = NullTriggerActivityContext.Instance;
                    this.ActivitySystem.TryRunActivity(activity, triggerActivityContext, entity, EntitySystemExtensions.GetAgentGridPosition(entity), null);
                }
            }
        }

        private void StateEnterActivity(Entity entity, StateComponent component,  int newStateId, int currentStateID)
        {
            // Called after ApplyState, so CurrentState is the state just applied.
            if (component.CurrentState.OnStateEnter != null && currentStateID != newStateId)
            {
                foreach (var activity in component.CurrentState.OnStateEnter)
                {
                    ITriggerActivityContext triggerActivityContext = NullTriggerActivityContext.Instance;
                    this.ActivitySystem.TryRunActivity(activity, triggerActivityContext, entity, EntitySystemExtensions.GetAgentGridPosition(entity), null);
                }
            }
        }

        private void TryToExecuteStateTransitionActivity(Entity entity, StateComponent component, int newStateId, int currentStateID, StateChanges stateChanges)
        {
            if (component.Transitions != null && currentStateID != newStateId)
            {
                // Only the first matching From/To pair is used, and later duplicates are ignored.
                StateComponent.Transition availableTransition = component.Transitions.FirstOrDefault(t => t.From == currentStateID && t.To == newStateId);

                if (availableTransition != null)
                {
                    stateChanges.StateTransition = availableTransition;
                    // Without an ActivitySystem the transition is still recorded, but none of its
                    // activities run.
                    if (this.ActivitySystem != null && availableTransition.TransitionActivities.Any())
                    {
                        ITriggerActivityContext triggerActivityContext = NullTriggerActivityContext.Instance;
                        foreach (var activity in availableTransition.TransitionActivities)
                        {
                            this.ActivitySystem.TryRunActivity(activity, triggerActivityContext, entity, EntitySystemExtensions.GetAgentGridPosition(entity), null);
                        }
                    }
                }
            }
        }

        private void ApplyState(Entity entity, StateComponent stateComponent, 
            IStateDefinition oldState, IStateDefinition newState, 
            StateChanges stateChanges)
        {
            if (newState == null)
            {
                return;
            }

            stateChanges.NewStateId = newState.Id;

            if (newState.Components != null)
            {
                // Each component definition is turned into a runtime component through
                // InstantiateIfNecessary and added to the entity. It is also tracked in
                // RuntimeComponents so that RevertState can remove it later.
                foreach (var componentDefinition in newState.Components)
                {
                    var runtimeComponent = componentDefinition.InstantiateIfNecessary();
                    mEntitySystem.AddComponent(entity, runtimeComponent);
                    stateComponent.RuntimeComponents.Add(runtimeComponent);
                    stateChanges.AddedComponents.Add(runtimeComponent);

                    // A runtime StateComponent is initialized at once. It is a different queue key
                    // from the outer component, so the outer change in progress does not queue it.
                    if (runtimeComponent is StateComponent)
                    {
                        InitStateComponent(entity, runtimeComponent as StateComponent);
                    }
                }
            }

            // The container check comes first because Attach returns null for entities without a
            // StatusValueContainer, and AddRange would fail on null.
            if (newState.Modifiers != null && entity.TryGetComponent<StatusValueContainer>(out StatusValueContainer svc))
            {
                var modifications = mStatusValueSystem.Attach(entity, newState.Modifiers);
                stateChanges.Modifications.AddRange(modifications); 
            }

            // CurrentState is set and the event published only after the components and modifiers
            // are in place.
            stateComponent.CurrentState = newState;
            Publish(new StateChangeEvent
            {
                Entity = entity,
                Component = stateComponent,
                OldState = oldState,
                NewState = newState,
                StateChanges = stateChanges
            });
        }

        private void RevertState(Entity entity, StateComponent stateComponent, IStateDefinition stateDefinition, StateChanges stateChanges)
        {
            // Removes every tracked runtime component, whichever state added it. stateDefinition
            // only decides which modifiers are detached.
            foreach (var runtimeComponent in stateComponent.RuntimeComponents)
            {
                mEntitySystem.RemoveComponent(entity, runtimeComponent);
                stateChanges.RemovedComponents.Add(runtimeComponent);
            }
            stateComponent.RuntimeComponents.Clear();

            // Uses the same container guard as ApplyState, because Detach returns null when there
            // is no container.
            if (stateDefinition.Modifiers != null && entity.TryGetComponent<StatusValueContainer>(out StatusValueContainer svc))
            {
                var modifications = mStatusValueSystem.Detach(entity, stateDefinition.Modifiers);
                stateChanges.Modifications.AddRange(modifications);
            }

            stateComponent.CurrentState = null;
        }

        private void InitStates(Entity entity)
        {
            // ToList takes a snapshot because initialization can add further components, including
            // nested StateComponents, to the entity during the loop.
            foreach (var component in entity.GetComponents<StateComponent>().ToList())
            {
                this.InitStateComponent(entity, component);
            }
        }
    }
}
