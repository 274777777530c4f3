/*
 * Keeps ranged state components in step with the status value each one listens to, and runs
 * trigger-script activities on state changes. When an entity spawns or a ranged state component is
 * added, the component gets an initial state from the first range that contains the current value.
 * When a status value changes, each listening component whose current range no longer holds the
 * value switches to the first range that does. Each StateChangeEvent runs the exit, transition and
 * enter activities in that order.
 */
using System.Linq;
using Dalvevio.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Events;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using RENSAREN.Core.Compatibility.Logging;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Systems
{
    public class StateChangeSystem : IEventListener<StatusValueChangedEvent>, 
        IEventListener<EntitySpawnedEvent>,
        IEventListener<ComponentAddedEvent<ARangedStateComponent>>,
        IEventListener<StateChangeEvent>
    {
        private readonly IStateSystem mStateSystem;
        private readonly IActivitySystem mActivitySystem;

        public StateChangeSystem(IStateSystem stateSystem, IActivitySystem activitySystem)
        {
            mStateSystem = stateSystem;
            mActivitySystem = activitySystem;
        }

        public void On(ComponentAddedEvent<ARangedStateComponent> eventData)
        {
            InitializeRangeState(eventData.Entity, eventData.Component);
        }

        public void On(EntitySpawnedEvent eventData)
        {
            InitializeRangedStates(eventData.Entity);
        }

        public void On(StatusValueChangedEvent eventData)
        {
            var entity = eventData.Entity;
            var statusValues = entity.GetComponent<StatusValueContainer>();

            // Components are visited in reverse order, which also reverses the order of any
            // ChangeState calls for one status change.
            var stateComponents = entity.GetComponents<ARangedStateComponent>().Reverse();
            foreach (var stateComponent in stateComponents)
            {
                StatusValue statusValue;

                // A component reacts only when it listens to the changed ID and that value exists
                // in the container.
                if (stateComponent.ListenToStatusValueId == eventData.StatusValueModification.ID &&
                    statusValues.TryGet(stateComponent.ListenToStatusValueId, out statusValue))
                {
                    var newState = GetNewStateFor(stateComponent, statusValue);

                    if (newState != null)
                    {
                        mStateSystem.ChangeState(eventData.Entity, stateComponent, newState.Id);
                    }
                }
            }
        }

        private IStateDefinition GetNewStateFor(ARangedStateComponent stateComponent, StatusValue statusValue)
        {
            // A current state that is not ranged, including no state at all, leaves the component
            // unchanged; uninitialized components therefore wait for InitializeRangeState.
            var currentRangeState = stateComponent.CurrentState as ARangedStateDefinition;
            if (currentRangeState == null)
            {
                return null;
            }

            // A value still inside the current range causes no change.
            if (currentRangeState.IsInRange(statusValue))
            {
                return null;
            }

            // May return null when no range contains the value, in which case the caller leaves
            // the state as it is.
            return FindStateForValue(stateComponent, statusValue);
        }

        private static IStateDefinition FindStateForValue(ARangedStateComponent stateComponent, StatusValue statusValue)
        {
            // The first matching range in the order of States wins, so when ranges overlap the
            // earlier one is chosen.
            foreach (var state in stateComponent.States)
            {
                var rangeState = state as ARangedStateDefinition;
                if (rangeState != null && rangeState.IsInRange(statusValue))
                {
                    return rangeState;
                }
            }

            return null;
        }

        private void InitializeRangedStates(Entity entity)
        {
            // ToList takes a snapshot of the components before any state change runs.
            var stateComponents = entity.GetComponents<ARangedStateComponent>().ToList();

            foreach (var stateComponent in stateComponents)
            {
                InitializeRangeState(entity, stateComponent);
            }
        }

        private void InitializeRangeState(Entity entity, ARangedStateComponent stateComponent)
        {
            // A component that already has a state is skipped, so the spawn event and the
            // component-added event cannot both initialize it.
            if (stateComponent.CurrentState != null)
            {
                return;
            }

            // A component without any ranged definition is skipped silently, without an error log.
            if (!HasAnyRangedStateDefinition(stateComponent))
            {
                return;
            }

            StatusValueContainer statusValues;
            if (!entity.TryGetComponent(out statusValues))
            {
                // Each failure below logs an error and leaves the component with no state.
                Logger.Default.Error(string.Format("{0}.{1}(entity: {2}, stateComponent: {3}): No status value container present for this entity!",
                    "StateChangeSystem",
                    "InitializeRangeState",
                    entity,
                    stateComponent));
                return;
            }

            StatusValue statusValue;
            if (!statusValues.TryGet(stateComponent.ListenToStatusValueId, out statusValue))
            {
                Logger.Default.Error(string.Format("{0}.{1}(entity: {2}, stateComponent: {3}): No status value {4} to listen for found",
                    "StateChangeSystem",
                    "InitializeRangeState",
                    entity,
                    stateComponent,
                    GameLogicIDs.GetShortPropertyName(stateComponent.ListenToStatusValueId)));
                return;
            }

            var targetState = FindStateForValue(stateComponent, statusValue);
            if (targetState == null)
            {
                Logger.Default.Error(string.Format("{0}.{1}(entity: {2}, stateComponent: {3}): state for value {4} not found!",
                    "StateChangeSystem",
                    "InitializeRangeState",
                    entity,
                    stateComponent, statusValue.Value));
                return;
            }

            mStateSystem.ChangeState(entity, stateComponent, targetState.Id);
        }

        private static bool HasAnyRangedStateDefinition(ARangedStateComponent stateComponent)
        {
            // Exists returns true when at least one state in States is a ranged definition.
            return stateComponent.States.Exists(state => state is ARangedStateDefinition);
        }

        /// <summary>
        /// Old-state exit activities run before transition activities, which run before the new
        /// state's enter activities; each step runs only when that part is a trigger-script type.
        /// </summary>
        public void On(StateChangeEvent eventData)
        {
            // Exit StateChangeScript Activity
            var exitTriggerScript = eventData.OldState as TriggerScriptStateDefinition;
            if (exitTriggerScript != null)
            {
                mActivitySystem.RunTriggerActivities(exitTriggerScript.OnExitTriggerScriptActivities, eventData.Entity);
            }

            // Transition StateChangeScript Activity
            var transitionTriggerScript = eventData.StateChanges.StateTransition as TriggerScriptTransition;
            if (transitionTriggerScript != null)
            {
                mActivitySystem.RunTriggerActivities(transitionTriggerScript.OnTransitionTriggerScriptActivities, eventData.Entity);
            }

            // Enter StateChangeScript Activity
            var enterTriggerScript = eventData.NewState as TriggerScriptStateDefinition;
            if (enterTriggerScript != null)
            {
                mActivitySystem.RunTriggerActivities(enterTriggerScript.OnEnterTriggerScriptActivities, eventData.Entity);
            }

        }
    }
}
