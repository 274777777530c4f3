using Dalvevio.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Events;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization;
using Dalvevio.RENSAREN.ServerClientCommons.Trigger;
using RENSAREN.Core.Compatibility;
using RENSAREN.Core.Compatibility.Math;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.EntityStateChange
{
    /// <summary>
    /// Only removed trigger ids are captured; triggers added at runtime are not part of the
    /// snapshot.
    /// </summary>
    public class TileTriggerControllerSnapshot
    {
        public List<string> RemovedTriggers { get; set; }
    }

    public class TileTriggerController : ITileTriggerController, IEnumerable<ARuntimeMovementTrigger>, IEventSystemInterest, ISnapshotable<TileTriggerControllerSnapshot>, 
        IEventListener<EntityDiedEvent>, IEventListener<EntityDespawnedEvent>, IEventListener<SimulationCommandExecutedEvent>, IEventListener<GameworldInstanceCreatedEvent>
    {
        /// <summary>
        /// Gameworld this control belongs to.
        /// </summary>
        private readonly IGameworldInstance mGameworldInstance;

        /// <summary>
        /// Indicates whether gameworld instance was created via event or not (starting)
        /// </summary>
        private bool mGameworldInstanceCreated;

        /// <summary>
        /// Movement Triggers the current gameworld instance knows about.
        /// </summary>
        private readonly List<ARuntimeMovementTrigger> mRuntimeMovementTriggers = new List<ARuntimeMovementTrigger>();

        /// <summary>
        /// List of trigger removed before gameworld instance created event is published. This is needed as these trigger
        /// still need to know that the gameworld instance has been created. Otherwise they will never get the "started" information.
        /// </summary>
        private readonly List<ARuntimeMovementTrigger> mRemovedTriggersBeforeStart = new List<ARuntimeMovementTrigger>();

        /// <summary>
        /// List of MovementTriggers that have been removed from the current instance.
        /// </summary>
        private readonly HashSet<string> mRemovedTriggers = new HashSet<string>();

        /// <summary>
        /// Temp storage for all entities that need update on their grid position.
        /// </summary>
        private readonly List<Entity> mTempEntities = new List<Entity>();

        public TileTriggerController(IGameworldInstance gameworldInstance)
        {
            mGameworldInstance = gameworldInstance;
        }

        public void InitalizeFrom(ILevelData levelData)
        {
            foreach (var triggerDefinition in levelData.MovementTriggerDefinitions)
            {
                AddMovementTrigger(triggerDefinition);
            }
        }

        public void On(EntityDespawnedEvent eventData)
        {
            RunForCurrentMovementTriggers(trigger => trigger.OnEntityDespawned(eventData.Entity));
        }
        public void On(EntityDiedEvent eventData)
        {
            RunForCurrentMovementTriggers(trigger => trigger.OnEntityDied(eventData.Entity));
        }

        public void RemoveTrigger(ARuntimeMovementTrigger runtimeMovementTrigger)
        {
            // Unknown or already removed triggers return early, so removal notifications fire
            // once.
            if (!mRuntimeMovementTriggers.Remove(runtimeMovementTrigger))
            {
                return;
            }

            runtimeMovementTrigger.OnMovementTriggerRemoved();

            // if the instance was not yet created, also store that trigger for notification purposes (GameworldInstanceCreatedEvent processed in TileTriggerController.On())
            if (!mGameworldInstanceCreated)
            {
                mRemovedTriggersBeforeStart.Add(runtimeMovementTrigger);
            }

            // Triggers without an id are dropped from the instance but cannot be restored via
            // snapshot.
            if (!string.IsNullOrEmpty(runtimeMovementTrigger.Id))
            {
                mRemovedTriggers.Add(runtimeMovementTrigger.Id);
            }
        }

        public IEnumerator<ARuntimeMovementTrigger> GetEnumerator()
        {
            return mRuntimeMovementTriggers.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public void UpdateStatusValueConditions()
        {
            RunForCurrentMovementTriggers(trigger => trigger.Update());
        }

        public void OnEntityPositionUpdate(Entity entity, IntVector2D position)
        {
            RunForCurrentMovementTriggers(trigger => trigger.OnEntityPositionUpdate(entity, position));
        }

        public ARuntimeMovementTrigger AddMovementTrigger(MovementTriggerDefinition movementTriggerDefinition)
        {
            ITriggerPositionComponent triggerPositionComponent = mGameworldInstance.EnvironmentEntity.GetComponent<ITriggerPositionComponent>();

            ARuntimeMovementTrigger newTrigger = ARuntimeMovementTrigger.Create(movementTriggerDefinition, mGameworldInstance);
            mRuntimeMovementTriggers.Add(newTrigger);
            mGameworldInstance.TriggerSystem.AddTrigger(newTrigger);
            // Position registration happens after the trigger system knows the trigger.
            triggerPositionComponent.AddPositionIfTriggerHasId(newTrigger.Definition);

            return newTrigger;
        }

        /// <summary>
        /// Invokes the actionToExecute parameter for all Triggers that currently belong to the WorldInstance.
        /// The list-copy ensures that triggers that are destroyed (especially immediately) during calculations can still be invoked
        /// (in the case that the trigger needs invocation before destruction).
        /// </summary>
        /// <param name="actionToExecute">the action all Movement Triggers of this WorldInstance should be invoked with.</param>
        private void RunForCurrentMovementTriggers(Action<ARuntimeMovementTrigger> actionToExecute)
        {
            // ToArray snapshot lets a trigger remove itself or others while the loop runs.
            foreach (var trigger in mRuntimeMovementTriggers.ToArray())
            {
                actionToExecute.Invoke(trigger);
            }
        }

        public void On(SimulationCommandExecutedEvent eventData)
        {
            // Buffer is reused across events and cleared afterwards to avoid reallocating.
            mTempEntities.AddRange(mGameworldInstance.MetaSystemsContext.EntitySystem.GetEntitiesWithComponent<IPositionComponent>());

            foreach (Entity entity in mTempEntities)
            {
                // Goes through the instance's controller rather than this, which matters if they
                // differ.
                mGameworldInstance.TileTriggerController.OnEntityPositionUpdate(entity, entity.GetAgentGridPosition());
            }

            mTempEntities.Clear();
        }

        public TileTriggerControllerSnapshot GetSnapshot()
        {
            return new TileTriggerControllerSnapshot()
            {
                RemovedTriggers = new List<string>(mRemovedTriggers),
            };
        }

        public void ApplySnapshot(TileTriggerControllerSnapshot snapshot)
        {
            foreach (var removedTrigger in snapshot.RemovedTriggers)
            {
                mRemovedTriggers.Add(removedTrigger);
                // Removing straight from the list skips OnMovementTriggerRemoved for these
                // triggers.
                mRuntimeMovementTriggers.RemoveAll(t => t.Id == removedTrigger);
            }
        }

        /// <summary>
        /// Handler for the GameworldInstanceCreatedEvent, which will inform all contained MovementTriggers that the
        /// gameworld instance has been created.
        /// </summary>
        public void On(GameworldInstanceCreatedEvent eventData)
        {
            mGameworldInstanceCreated = true;
            // Iterates the live list, so a trigger removing itself here would break enumeration.
            foreach (var movementTrigger in mRuntimeMovementTriggers)
            {
                movementTrigger.OnGameworldInstanceCreated();
            }

            // loop over all no longer contained trigger instances and notify them that the instance was created
            // do this fater the instance was created to ensure that the trigger can access the content of the instance
            foreach (var triggerNoLongerInInstance in mRemovedTriggersBeforeStart)
            {
                triggerNoLongerInInstance.OnGameworldInstanceCreated();
            }
            mRemovedTriggersBeforeStart.Clear();
        }
    }
}
