/*
 * Runs the game's triggers: it keeps turn-phase triggers registered in code, event-driven trigger
 * components attached to entities, and per-turn activity and status-effect components read from
 * the entity system, and runs their activities through the activity system. Turn-phase triggers
 * live in per-phase lists, may also be listed under a source entity, and are looked up by Id when
 * they can be suspended. Event trigger components are gathered at construction and then kept
 * current by the component added, removed, reactivated and deactivated listeners, indexed by type
 * so that Listen can find them per event type. Evaluate is called per turn phase and handles
 * stored triggers, then turn-phase activity components, then status effects. Snapshots save
 * suspension states and the Ids of removed triggers, and loading one re-applies both.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.CommandProcessing;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Turnbased;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Trigger.Event;
using RENSAREN.Core.Compatibility;
using RENSAREN.Core.Compatibility.Logging;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.Trigger
{
    /// <summary>
    /// Besides its interfaces, it receives every event through the Listen override and the four
    /// component lifecycle listeners, which keep mEntityComponentTriggers matching the active
    /// IEventTriggerComponent instances.
    /// </summary>
    public class TriggerSystem : AnEventListener, ITriggerSystem, ISnapshotable<TriggerSystemSnapshot>, ITriggerSystemDebugInfo, 
        IEventListener<ComponentAddedEvent<IEventTriggerComponent>>, 
        IEventListener<ComponentRemovedEvent>,
        IEventListener<ComponentReactivatedEvent<IEventTriggerComponent>>,
        IEventListener<ComponentDeactivatedEvent<IEventTriggerComponent>>
    {
        private readonly IActivitySystem mActivitySystem;
        private readonly IGameworldInstance mGameworldInstance;
        /// <summary>
        /// Set once by Stop and never cleared; from then on, matching stored triggers are
        /// deactivated instead of consumed.
        /// </summary>
        private bool mStopped;

        /// <summary>
        /// Ids of triggers that were removed, whether by evaluation, by explicit removal or by a
        /// loaded snapshot; a set, so recording the same Id twice is harmless.
        /// </summary>
        private readonly HashSet<string> mRemovedIdentifiableTriggers = new HashSet<string>();
        /// <summary>
        /// Only triggers with a non-empty Id are stored here; the keys are the Ids that snapshots
        /// and the suspend, resume and toggle methods use.
        /// </summary>
        private readonly Dictionary<string, ISuspendableTrigger> mSuspendableTriggers = new Dictionary<string, ISuspendableTrigger>();
        /// <summary>
        /// Each turn phase maps to the triggers evaluated in that phase; a trigger with several
        /// phases appears in several lists, but at most once per list.
        /// </summary>
        private readonly Dictionary<TurnPhase, List<ITrigger>> mTriggers = new Dictionary<TurnPhase, List<ITrigger>>(AoTTurnPhaseComparer.Instance);
        /// <summary>
        /// Lets RemoveAllTriggersWithSourceEntity find the triggers created for an entity by the
        /// activity trigger factory methods.
        /// </summary>
        private readonly Dictionary<Entity, List<ITrigger>> mTriggerWithSourceEntity = new Dictionary<Entity, List<ITrigger>>();
        /// <summary>
        /// Keyed by the component's concrete type and each base type up to the closed
        /// EventTriggerComponent&lt;T&gt;, so Listen&lt;T&gt; can find all components for an event
        /// with one lookup of typeof(EventTriggerComponent&lt;T&gt;).
        /// </summary>
        private readonly Dictionary<Type, List<EntityComponentTrigger>> mEntityComponentTriggers = new Dictionary<Type, List<EntityComponentTrigger>>();
        /// <summary>
        /// Reusable scratch lists for Listen; the second delegate clears a list when it is put
        /// back, so Get hands out an empty list.
        /// </summary>
        private readonly ObjectCache<List<EntityComponentTrigger>> mCurrentTriggerListCache = new ObjectCache<List<EntityComponentTrigger>>(() => new List<EntityComponentTrigger>(), (l) => l.Clear());

        /// <summary>
        /// Upper bound on the scheduling rounds per phase in EvaluateStoredTriggers, so triggers
        /// that keep enabling each other cannot loop forever.
        /// </summary>
        private const int MAX_ITERATIONS = 5;

        public TriggerSystem(IGameworldInstance gameworldInstance)
        {
            mGameworldInstance = gameworldInstance;
            mActivitySystem = gameworldInstance.ActivitySystem;

            // The entity system may already hold trigger components before this listener is
            // subscribed, so they are picked up here; later changes arrive through the On
            // handlers.
            GatherEntityComponentTriggersFromEntitySystem();
        }

        /// <inheritdoc />
        public TriggerSystemSnapshot GetSnapshot()
        {
            var snapshot = new TriggerSystemSnapshot();

            // States are taken from every registered suspendable trigger, including ones never
            // suspended, so a load can also resume triggers that are suspended at start.
            snapshot.States.AddRange(mSuspendableTriggers.Values.Select(t => t.GetSnapshot()));

            snapshot.RemovedTriggers.AddRange(mRemovedIdentifiableTriggers);

            return snapshot;
        }

        /// <inheritdoc />
        public void ApplySnapshot(TriggerSystemSnapshot snapshot)
        {
            foreach (var stateSnapshot in snapshot.States)
            {
                ISuspendableTrigger trigger;
                // A snapshot state is only applied to a trigger that is already registered under
                // the same Id; the snapshot never creates triggers.
                if (mSuspendableTriggers.TryGetValue(stateSnapshot.Id, out trigger))
                {
                    // The suspend or resume call is made only when the saved state differs from
                    // the current one, so triggers that already match are not touched.
                    if (stateSnapshot.IsSuspended != trigger.IsSuspended)
                    {
                        if (stateSnapshot.IsSuspended)
                        {
                            trigger.SuspendOperation();
                        }
                        else
                        {
                            trigger.ResumeOperation();
                        }
                    }
                }
                else
                {
                    Logger.Default.Warning($"{nameof(TriggerSystem)}.{nameof(ApplySnapshot)}(): Couldn't find trigger for snapshot {stateSnapshot.Id}. There might be something wrong!");
                }
            }

            // Suspension states are applied first and removals second, so a trigger whose Id
            // appears in both lists ends up removed.
            ApplyRemovedTriggersFromSnapshot(snapshot);
        }

        /// <summary>
        /// Replays removals from a snapshot against the current registrations, keeping track of
        /// which Ids were found nowhere so they can be reported.
        /// </summary>
        private void ApplyRemovedTriggersFromSnapshot(TriggerSystemSnapshot snapshot)
        {
            // Starts with every Id from the snapshot; an Id is struck off once it is removed from
            // any phase list or source-entity list, so what is left at the end was never found.
            var triggersToDelete = new HashSet<string>(snapshot.RemovedTriggers);

            // Try to remove from registered triggers
            foreach (var triggerList in mTriggers.Values)
            {
                foreach (var trigger in snapshot.RemovedTriggers)
                {
                    // The same Id can be matched in several phase lists; striking an Id off the
                    // set a second time does nothing.
                    if (triggerList.RemoveAll(t => t.Id == trigger) > 0)
                    {
                        triggersToDelete.Remove(trigger);
                    }
                }
            }

            // Try to remove from registered entity triggers
            foreach (var triggerList in mTriggerWithSourceEntity.Values)
            {
                foreach (var trigger in snapshot.RemovedTriggers)
                {
                    if (triggerList.RemoveAll(t => t.Id == trigger) > 0)
                    {
                        triggersToDelete.Remove(trigger);
                    }
                }
            }

            // Delete triggers from saved game data
            foreach (var trigger in snapshot.RemovedTriggers)
            {
                ISuspendableTrigger suspendableTrigger;
                // Only triggers registered as suspendable can be looked up by Id here, so only
                // those can be taken off the tile trigger controller.
                if (mSuspendableTriggers.TryGetValue(trigger, out suspendableTrigger))
                {
                    // Remove traps from the TileTriggerController
                    if (suspendableTrigger is ARuntimeMovementTrigger)
                    {
                        mGameworldInstance.TileTriggerController.RemoveTrigger((ARuntimeMovementTrigger)suspendableTrigger);
                    }
                }

                // Save trigger id in removed triggers
                mRemovedIdentifiableTriggers.Add(trigger);
            }

            // Ids still in the set were in neither the phase lists nor the source-entity lists;
            // they are still recorded as removed above, and this only logs them.
            if (triggersToDelete.Count > 0)
            {
                Logger.Default.Error(
                    $"{nameof(TriggerSystem)}.{nameof(ApplySnapshot)}(): The following triggers couldn't be " +
                    $"found after loading a savegame. There might be something wrong!\n" +
                    $"{string.Join("\n", triggersToDelete.ToArray())}");
            }
        }

        /// <summary>
        /// Get all <c>IEventTriggerComponent</c> triggers that exists in the <see cref="EntitySystem"/>.
        /// </summary>
        private void GatherEntityComponentTriggersFromEntitySystem()
        {
            // Each pair holds an entity and all its IEventTriggerComponent components; an entity
            // with several such components gets one registration per component.
            foreach (var entityAndComponents in mGameworldInstance.MetaSystemsContext.EntitySystem.GetEntitiesAndComponents<IEventTriggerComponent>())
            {
                foreach (var component in entityAndComponents.Value)
                {
                    AddEntityComponentTrigger(entityAndComponents.Key, component);
                }
            }
        }

        #region Event listeners
        /// <inheritdoc />
        public void On(ComponentAddedEvent<IEventTriggerComponent> eventData)
        {
            // Added and reactivated components are registered the same way, as the matching
            // removed and deactivated handlers undo it.
            AddEntityComponentTrigger(eventData.Entity, eventData.Component);
        }

        /// <inheritdoc />
        public void On(ComponentReactivatedEvent<IEventTriggerComponent> eventData)
        {
            AddEntityComponentTrigger(eventData.Entity, eventData.Component);
        }

        /// <summary>
        /// Takes the component and the entity, saves some metadata required to later fire the event and save
        /// it in a list of triggers, which can then be fired from an <see cref="AnEventListener"/>.
        /// </summary>
        private void AddEntityComponentTrigger(Entity entity, IEventTriggerComponent eventTriggerComponent)
        {
            Type currentType = eventTriggerComponent.GetType();
            do
            {
                AddEntityComponentTriggerInternal(entity, currentType, eventTriggerComponent);

                // If it is a generic type we want to break on the previous degree. Otherwise we might add
                // some triggers multiple times.
                if (currentType.IsGenericType && currentType.GetGenericTypeDefinition() == typeof(EventTriggerComponent<>))
                {
                    break;
                }

                currentType = currentType.BaseType;
            } while (currentType != null);
        }

        /// <summary>
        /// Creates the list for a type on first use; it does not check for an existing identical
        /// entry, so a component added twice is listed twice.
        /// </summary>
        private void AddEntityComponentTriggerInternal(Entity entity, Type type, IEventTriggerComponent eventTriggerComponent)
        {
            List<EntityComponentTrigger> triggers;
            if (!mEntityComponentTriggers.TryGetValue(type, out triggers))
            {
                triggers = new List<EntityComponentTrigger>();
                mEntityComponentTriggers[type] = triggers;
            }

            triggers.Add(new EntityComponentTrigger(entity, eventTriggerComponent));
        }

        /// <inheritdoc />
        public void On(ComponentRemovedEvent eventData)
        {
            // ComponentRemovedEvent is not generic, so it arrives for every component type and is
            // filtered here.
            if (eventData.Component is IEventTriggerComponent)
            {
                RemoveEventTriggerComponent(eventData.Entity, (IEventTriggerComponent)eventData.Component);
            }
        }

        /// <inheritdoc />
        public void On(ComponentDeactivatedEvent<IEventTriggerComponent> eventData)
        {
            RemoveEventTriggerComponent(eventData.Entity, eventData.Component);
        }

        /// <summary>
        /// Walks every type list because the component was registered under several types; both the
        /// entity and the component instance must match, by reference, for an entry to go.
        /// </summary>
        private void RemoveEventTriggerComponent(Entity eventDataEntity, IEventTriggerComponent eventTriggerComponent)
        {
            foreach (var triggers in mEntityComponentTriggers.Values)
            {
                triggers.RemoveAll(t => t.Entity == eventDataEntity && t.TriggerComponent == eventTriggerComponent);
            }
        }
        #endregion

        /// <inheritdoc />
        public void Evaluate(TurnPhase turnPhase, RuntimeTriggerContext runtimeTriggerContext)
        {
            // The order is fixed: stored triggers first, then turn-phase activity components, then
            // status effects.
            EvaluateStoredTriggers(turnPhase, runtimeTriggerContext);
            EvaluateEntitySystemTriggers(turnPhase, runtimeTriggerContext);
            EvaluateEntityStatusEffects(turnPhase, runtimeTriggerContext);
        }

        /// <inheritdoc />
        public void Stop()
        {
            // Evaluation goes on after Stop, but EvaluateTriggers deactivates matching stored
            // triggers instead of consuming them.
            mStopped = true;
        }

        /// <inheritdoc />
        public ITrigger AddOneShotActivityTrigger(ActivityTriggerDefinition activityTriggerDefinition, Entity source)
        {
            // The definition passed in is changed in place, so a caller that reuses it for a
            // periodic trigger gets the flag reset there.
            activityTriggerDefinition.OneShotTrigger = true;
            // One-shot triggers are created without a target; the periodic variant below passes
            // one.
            var t = new ActivityTrigger(activityTriggerDefinition, mActivitySystem, source, null);

            return AddTriggerWithSourceEntity(source, t);
        }

        /// <inheritdoc />
        public ITrigger AddPeriodicActivityTrigger(
            ActivityTriggerDefinition activityTriggerDefinition,
            Entity source,
            Entity target)
        {
            activityTriggerDefinition.OneShotTrigger = false;
            var t = new ActivityTrigger(activityTriggerDefinition, mActivitySystem, source, target);

            return AddTriggerWithSourceEntity(source, t);
        }

        /// <inheritdoc />
        public ITrigger AddTrigger(ITrigger trigger)
        {
            // The private overload adds to each phase list and skips a list that already holds the
            // trigger.
            foreach (var turnPhase in trigger.TurnPhases)
            {
                AddTrigger(turnPhase, trigger);
            }

            // An empty or null Id means the trigger cannot be suspended, saved or found by Id; a
            // non-empty Id that is already registered makes AddSuspendableTrigger throw, because
            // Dictionary.Add rejects duplicate keys.
            if (!string.IsNullOrEmpty(trigger.Id))
            {
                AddSuspendableTrigger(trigger);
            }

            return trigger;
        }

        /// <inheritdoc />
        public void RemoveAllTriggersWithSourceEntity(Entity source)
        {
            // Only triggers added through the one-shot or periodic activity methods are listed per
            // source entity; triggers added directly with AddTrigger are not found here.
            List<ITrigger> triggerList;
            if (!mTriggerWithSourceEntity.TryGetValue(source, out triggerList))
            {
                return;
            }

            foreach (var trigger in triggerList)
            {
                foreach (var turnPhase in trigger.TurnPhases)
                {
                    List<ITrigger> triggers;
                    if (mTriggers.TryGetValue(turnPhase, out triggers))
                    {
                        // Removes the trigger from every phase list it was registered in; the Id
                        // is recorded once per phase, which the set makes harmless.
                        triggers.Remove(trigger);
                        RecordRemovedTrigger(trigger);
                    }
                }
            }
        }

        /// <summary>
        /// Triggers without an Id cannot be found again after a load, so only Ids are recorded and
        /// the rest are skipped.
        /// </summary>
        private void RecordRemovedTrigger(IIdentifieableTrigger trigger)
        {
            if (!string.IsNullOrEmpty(trigger.Id))
            {
                mRemovedIdentifiableTriggers.Add(trigger.Id);
            }
        }

        /// <inheritdoc />
        public void RegisterSuspendableTrigger(IEnumerable<ISuspendableTrigger> triggers)
        {
            // Fails at the first trigger with an empty Id or an Id that is already registered;
            // triggers before it stay registered.
            foreach (var trigger in triggers)
            {
                AddSuspendableTrigger(trigger);
            }
        }

        /// <inheritdoc />
        public void ResumeTriggerOperation(string triggerId)
        {
            ChangeTriggerOperationState(triggerId, TriggerOperationStateChange.Resume);
        }

        /// <inheritdoc />
        public void SuspendTriggerOperation(string triggerId)
        {
            ChangeTriggerOperationState(triggerId, TriggerOperationStateChange.Suspend);
        }

        /// <inheritdoc />
        public void ToggleTriggerOperation(string triggerId)
        {
            ChangeTriggerOperationState(triggerId, TriggerOperationStateChange.Toggle);
        }

        /// <inheritdoc />
        public bool ContainsSuspendableTrigger(string triggerId)
        {
            // Reports only registration by Id, not whether the trigger is still in any phase list.
            return mSuspendableTriggers.ContainsKey(triggerId);
        }

        /// <summary>
        /// Evaluates all stored triggers.
        /// </summary>
        private void EvaluateStoredTriggers(TurnPhase turnPhase, RuntimeTriggerContext runtimeTriggerContext)
        {
            List<ITrigger> triggerList;
            if (!mTriggers.TryGetValue(turnPhase, out triggerList))
            {
                return;
            }

            var matchingTriggers = new List<ITrigger>();
            int currentIteration = 0;

            do
            {
                matchingTriggers.Clear();
                // Scheduled is checked before the activation conditions, so conditions are
                // evaluated only for triggers not yet handled in this phase.
                matchingTriggers.AddRange(triggerList.Where(trigger => !trigger.Scheduled && trigger.Active && trigger.CheckActivationConditions(runtimeTriggerContext)));

                // The usual way out: a round with no new matches ends the loop before the limit.
                if (matchingTriggers.Count == 0)
                {
                    break;
                }

                foreach (var matchingTrigger in matchingTriggers)
                {
                    // All matches are marked before any are consumed, so a trigger consumed early
                    // in the round cannot make another one in this same round match twice.
                    matchingTrigger.SetScheduled();
                }

                // EvaluateTriggers also removes triggers marked ToBeRemoved from this same phase
                // list; matchingTriggers is a separate list, so removal does not disturb this
                // loop.
                EvaluateTriggers(turnPhase, matchingTriggers, runtimeTriggerContext);

                ++currentIteration;
            } while (currentIteration < MAX_ITERATIONS);

            // This check is reached with currentIteration at the limit only when the fifth round
            // still found matches. It throws only if a sixth round would still match.
            if (currentIteration >= MAX_ITERATIONS && triggerList.Any(trigger => !trigger.Scheduled && trigger.Active && trigger.CheckActivationConditions(runtimeTriggerContext)))
            {
                // matchingTriggers still holds the fifth round's matches, which are what gets
                // logged before throwing.
                Logger.Debug.Error(TriggerSystemStateToText(matchingTriggers));
                throw new InvalidOperationException($"{nameof(TriggerSystem)} tried to iterate more than {MAX_ITERATIONS} times.");
            }

            // Reactivate triggers which use time-based activation conditions.
            foreach (var trigger in triggerList.Where(t => t.Spent))
            {
                trigger.Reactivate();
            }

            RemoveToBeRemovedTriggers(triggerList);
        }

        /// <summary>
        /// Ids are recorded before the entries are removed, since the removal drops the references.
        /// </summary>
        private void RemoveToBeRemovedTriggers(List<ITrigger> triggers)
        {
            foreach (var trigger in triggers.Where(t => t.ToBeRemoved))
            {
                RecordRemovedTrigger(trigger);
            }

            triggers.RemoveAll(t => t.ToBeRemoved);
        }

        /// <inheritdoc />
        public void RemoveTrigger(ITrigger trigger)
        {
            foreach (var p in trigger.TurnPhases)
            {
                // The indexer assumes every phase of the trigger has a list; a trigger never added
                // through AddTrigger can have a phase with no list, which throws
                // KeyNotFoundException.
                mTriggers[p].RemoveAll(t => t == trigger);
            }

            RecordRemovedTrigger(trigger);
        }

        /// <summary>
        /// Evaluates all entity component triggers which are based on a <see cref="TurnPhase"/>.
        /// </summary>
        /// <param name="turnPhase">Current evaluated turn phase.</param>
        /// <param name="runtimeTriggerContext">Context the trigger is executed in.</param>
        private void EvaluateEntitySystemTriggers(TurnPhase turnPhase, RuntimeTriggerContext runtimeTriggerContext)
        {
            // These components are read from the entity system on each call, not cached like the
            // event trigger components.
            mGameworldInstance.MetaSystemsContext.EntitySystem.ExecuteForComponents<TurnPhaseActivityTriggerComponent>((entity, components) =>
            {
                EvaluateEntityTriggers(turnPhase, runtimeTriggerContext, components, entity);
            });
        }

        private void EvaluateEntityTriggers(
            TurnPhase turnPhase,
            RuntimeTriggerContext runtimeTriggerContext,
            TurnPhaseActivityTriggerComponent[] components,
            Entity entity)
        {
            foreach (var triggerComponent in components)
            {
                // CanTrigger limits only the own-group start phase to entities of the current
                // group; in other phases every component whose phase matches goes on to Tick.
                if (triggerComponent.TurnPhase == turnPhase && CanTrigger(turnPhase, entity, runtimeTriggerContext.Parameters.CurrentGroup))
                {
                    // Tick is called only for matching components, and a false result skips the
                    // activities this time, for example for a component that fires every few
                    // turns.
                    if (!triggerComponent.Tick())
                    {
                        continue;
                    }

                    IPositionComponent positionComponent;
                    // Entities without a position component run their activities at the zero grid
                    // position.
                    var position = IntVector2D.Zero;
                    if (entity.TryGetComponent(out positionComponent))
                    {
                        position = positionComponent.GridPosition;
                    }

                    foreach (var activity in triggerComponent.Activities)
                    {
                        // The entity acts as source, target and executing entity; TryRunActivity's
                        // result is ignored, so a failed activity does not stop the rest.
                        mActivitySystem.TryRunActivity(activity, NullTriggerActivityContext.Instance, entity, position, entity);
                    }
                }
            }
        }

        /// <summary>
        /// Evaluates status effects.
        /// </summary>
        /// <param name="turnPhase">Current evaluated turn phase.</param>
        /// <param name="runtimeTriggerContext">Context the trigger is executed in.</param>
        private void EvaluateEntityStatusEffects(
            TurnPhase turnPhase,
            RuntimeTriggerContext runtimeTriggerContext)
        {
            // Status effects are handled per entity with the entity system passed along, so
            // expired effects can be removed in the same pass.
            var entitySystem = mGameworldInstance.MetaSystemsContext.EntitySystem;
            entitySystem.ExecuteForComponents<StatusEffectComponent>((entity, statusEffects) =>
            {
                EvaluateEntityStatusEffects(turnPhase, runtimeTriggerContext, statusEffects, entity, entitySystem);
            });
        }

        private void EvaluateEntityStatusEffects(
            TurnPhase turnPhase,
            RuntimeTriggerContext runtimeTriggerContext,
            StatusEffectComponent[] statusEffects,
            Entity entity,
            EntitySystem entitySystem)
        {
            foreach (var statusEffect in statusEffects)
            {
                // An effect whose phase matches but whose entity is not in the current group, in
                // the own-group start phase, is neither ticked nor checked for expiry.
                if (statusEffect.TurnPhase == turnPhase && CanTrigger(turnPhase, entity, runtimeTriggerContext.Parameters.CurrentGroup))
                {
                    IPositionComponent positionComponent;
                    var position = IntVector2D.Zero;
                    if (entity.TryGetComponent(out positionComponent))
                    {
                        position = positionComponent.GridPosition;
                    }

                    // Tick is called before the null check and so runs even for effects with no
                    // OnTick activities, letting them count down towards expiry.
                    if (statusEffect.Tick() && statusEffect.OnTick != null)
                    {
                        foreach (var activity in statusEffect.OnTick)
                        {
                            // Use the executing entity as source, target and executing entity for status effect activities.
                            mActivitySystem.TryRunActivity(activity, NullTriggerActivityContext.Instance, entity, position, entity);
                        }
                    }

                    // Expiry is checked after the tick, so an effect that expires on this tick
                    // still runs its OnTick activities one last time.
                    if (statusEffect.IsStatusEffectExpired())
                    {
                        entitySystem.RemoveComponent(entity, statusEffect, true);
                    }
                }
            }
        }

        /// <summary>
        /// Decides whether an entity takes part in a phase. Only SimulationStartTurnOwnGroup is
        /// filtered: a team component decides first and is compared with the group ID; only
        /// entities without one fall back to the faction ID. An entity of another team is rejected
        /// even if its faction matches, and an entity with neither component is rejected.
        /// </summary>
        private static bool CanTrigger(TurnPhase turnPhase, Entity entity, IEntityGroup group)
        {
            if (turnPhase == TurnPhase.SimulationStartTurnOwnGroup)
            {
                TeamComponent teamComponent;
                if (entity.TryGetComponent(out teamComponent))
                {
                    if (teamComponent.Team.ID == group.ID)
                    {
                        return true;
                    }
                }
                else
                {
                    FactionMemberComponent factionMemberComponent;
                    if (entity.TryGetComponent(out factionMemberComponent) && factionMemberComponent.FactionId == group.ID)
                    {
                        return true;
                    }
                }
                return false;
            }

            return true;
        }

        /// <summary>
        /// Builds the text logged before the iteration limit exception, one quoted Id per line.
        /// </summary>
        private static string TriggerSystemStateToText(IEnumerable<ITrigger> matchingTriggers)
        {
            var sb = new StringBuilder();
            sb.AppendLine("Scheduled and active trigger which are still executed:");

            foreach (var trigger in matchingTriggers)
            {
                sb.AppendLine($"\t- \"{trigger.Id}\"");
            }
            sb.AppendLine();

            return sb.ToString();
        }

        /// <summary>
        /// Consumes each scheduled trigger in order, or deactivates it once Stop has been called,
        /// then clears ToBeRemoved triggers from the phase list. The indexer holds because the only
        /// caller returns early when the phase has no list.
        /// </summary>
        private void EvaluateTriggers(TurnPhase turnPhase, IEnumerable<ITrigger> triggers, RuntimeTriggerContext runtimeTriggerContext)
        {
            foreach (var trigger in triggers)
            {
                if (mStopped)
                {
                    trigger.Deactivate();
                }
                else
                {
                    trigger.Consume(runtimeTriggerContext);
                }
            }

            RemoveToBeRemovedTriggers(mTriggers[turnPhase]);
        }

        /// <summary>
        /// The trigger is listed under its source entity before being registered per phase, so
        /// RemoveAllTriggersWithSourceEntity can find it later.
        /// </summary>
        private ITrigger AddTriggerWithSourceEntity(Entity source, ITrigger trigger)
        {
            List<ITrigger> triggerList;
            if (!mTriggerWithSourceEntity.TryGetValue(source, out triggerList))
            {
                triggerList = new List<ITrigger>();
                // Add is safe here because the key was just found missing; this list is what
                // RemoveAllTriggersWithSourceEntity walks.
                mTriggerWithSourceEntity.Add(source, triggerList);
            }
            triggerList.Add(trigger);

            return AddTrigger(trigger);
        }

        private void AddTrigger(TurnPhase turnPhase, ITrigger trigger)
        {
            List<ITrigger> triggerList;
            if (!mTriggers.TryGetValue(turnPhase, out triggerList))
            {
                triggerList = new List<ITrigger>();
                mTriggers[turnPhase] = triggerList;
            }

            // Guards against the same trigger landing in one phase list twice, for example when it
            // lists a phase twice or is added again.
            if (!triggerList.Contains(trigger))
            {
                triggerList.Add(trigger);
            }
        }

        /// <summary>
        /// Registers a trigger for lookup by Id; Dictionary.Add throws on an Id that is already
        /// present.
        /// </summary>
        private void AddSuspendableTrigger(ISuspendableTrigger trigger)
        {
            if (string.IsNullOrEmpty(trigger.Id))
            {
                throw new InvalidOperationException("RegisterSuspendableTrigger: trigger.Id not valid");
            }

            mSuspendableTriggers.Add(trigger.Id, trigger);

            // Suspended right after registration, so a trigger that starts suspended never takes
            // part in an evaluation before it is resumed.
            if (trigger.IsSuspendedOnStart)
            {
                trigger.SuspendOperation();
            }
        }

        private void ChangeTriggerOperationState(string triggerId, TriggerOperationStateChange state)
        {
            // Unknown Ids are only logged at debug level, and the OnTriggerStateChange evaluation
            // below is then skipped.
            if (!mSuspendableTriggers.ContainsKey(triggerId))
            {
                Logger.Debug.Warning("{0}: triggerId '{1}' not registered", state, triggerId);
                return;
            }

            switch (state)
            {
                case TriggerOperationStateChange.Resume:
                    mSuspendableTriggers[triggerId].ResumeOperation();
                    break;
                case TriggerOperationStateChange.Suspend:
                    mSuspendableTriggers[triggerId].SuspendOperation();
                    break;
                case TriggerOperationStateChange.Toggle:
                    if (mSuspendableTriggers[triggerId].IsSuspended)
                    {
                        mSuspendableTriggers[triggerId].ResumeOperation();
                    }
                    else
                    {
                        mSuspendableTriggers[triggerId].SuspendOperation();
                    }
                    break;
            }

            // After every state change the OnTriggerStateChange phase is evaluated with an
            // environment context, so triggers that watch suspension states can react at once;
            // this also runs entity components and status effects for that phase.
            Evaluate(TurnPhase.OnTriggerStateChange, RuntimeTriggerContext.CreateEnvironmentContext(mGameworldInstance));
        }

        /// <summary>
        /// Called for each event type T; only components registered under the closed type
        /// EventTriggerComponent&lt;T&gt; are considered, so one lookup finds all of them.
        /// </summary>
        protected override void Listen<T>(T eventData)
        {
            Type triggerComponentType = typeof(EventTriggerComponent<T>);

            List<EntityComponentTrigger> triggerList;
            if (!mEntityComponentTriggers.TryGetValue(triggerComponentType, out triggerList))
            {
                // No trigger for this event.
                return;
            }

            var currentTriggers = mCurrentTriggerListCache.Get();
            // The stored list is copied, so activities that remove or deactivate a trigger
            // component, and with it change the stored list through the listeners above, do not
            // disturb this loop.
            currentTriggers.AddRange(triggerList);

            foreach (var componentTrigger in currentTriggers)
            {
                // The cast holds because entries under this key were registered only for
                // components of that exact type or types derived from it.
                EvaluateEventTrigger(
                    (EventTriggerComponent<T>)componentTrigger.TriggerComponent,
                    componentTrigger.Entity,
                    eventData);
            }

            // The list is handed back to the cache, which clears it; any exception thrown by a
            // trigger skips this, leaving that list with the cache.
            mCurrentTriggerListCache.Put(currentTriggers);
        }

        private void EvaluateEventTrigger<T>(
            EventTriggerComponent<T> triggerComponent,
            Entity entity,
            T eventData) where T: IEvent
        {
            var parameterContext = triggerComponent.ParameterContext;

            // Invalid events are rejected before Tick, so they do not count towards the
            // component's tick condition.
            if (!parameterContext.IsValid(eventData, triggerComponent))
            {
                return;
            }

            if (triggerComponent.Tick())
            {
                // With no activities, nothing further happens after a successful tick: no
                // parameters are built and nothing is deactivated.
                if (triggerComponent.Activities.IsEmpty())
                {
                    return;
                }

                // Starts from default parameters for the owning entity, which the parameter
                // context then fills from the event data to decide source, target position, target
                // and executing entity.
                var builder = EventTriggerParametersBuilder.CreateDefault(mGameworldInstance, entity);
                // Fill the event data into the context.
                parameterContext.FillParameters(builder, eventData, entity, mGameworldInstance);

                var triggerParams = builder.Build();

                foreach (var activity in triggerComponent.Activities)
                {
                    var result = mActivitySystem.TryRunActivity(
                        activity,
                        NullTriggerActivityContext.Instance,
                        triggerParams.Source,
                        triggerParams.TargetPosition,
                        triggerParams.Target,
                        triggerParams.ExecutingEntity);

                    // Deactivation is requested inside the loop after any successful activity, and
                    // the loop goes on running the remaining activities of this component.
                    if (result.SkillWasSuccessful && triggerComponent.DeactivateAfterExecution)
                    {
                        mGameworldInstance.MetaSystemsContext.EntitySystem.DeactivateComponent(entity, triggerComponent);
                    }
                }
            }
        }

        /// <summary>
        /// Pairs an event trigger component with the entity that owns it, since the activities need
        /// the entity as context.
        /// </summary>
        private class EntityComponentTrigger
        {
            public readonly Entity Entity;
            public readonly IEventTriggerComponent TriggerComponent;

            public EntityComponentTrigger(Entity entity, IEventTriggerComponent triggerComponent)
            {
                Entity = entity;
                TriggerComponent = triggerComponent;
            }
        }

        /// <summary>
        /// Selects the action ChangeTriggerOperationState applies to a suspendable trigger.
        /// </summary>
        private enum TriggerOperationStateChange
        {
            Resume,
            Suspend,
            Toggle
        }

        #region Implementation of ITriggerSystemDebugInfo

        /// <inheritdoc />
        public IEnumerable<ITrigger> TurnPhaseTriggers
        {
            get
            {
                // Distinct removes the repeats of triggers registered in several phases, so each
                // trigger is listed once.
                return mTriggers.Values.SelectMany(v => v).Distinct();
            }
        }

        /// <inheritdoc />
        public IEnumerable<string> RemovedTriggers
        {
            // Returns the live set, so callers see later removals too.
            get { return mRemovedIdentifiableTriggers; }
        }

        #endregion
    }
}
