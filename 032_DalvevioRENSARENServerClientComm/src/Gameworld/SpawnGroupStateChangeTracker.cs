/*
 * Tracks which living entities belong to each spawned group and reports when a group has lost its
 * last member. Track tags the entities of a freshly spawned group with a SpawnGroupComponent that
 * carries a new Guid, and records them in a Guid-keyed list. Died and despawned events drop the
 * entity from its list; when a list becomes empty, the entry is removed and every registered death
 * listener receives the group's persistent data. When a gameworld instance is created, the lists
 * are rebuilt from the components already on entities, so tracking carries on for groups spawned
 * before. The death-activity runner is registered in the constructor, so it is always the first
 * listener called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculation;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using RENSAREN.Core.Compatibility.Logging;
using Turnbased = Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Turnbased;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld
{
    public class SpawnGroupStateChangeTracker : ISpawnGroupTracker,
                                                IEventListener<EntityDespawnedEvent>,
                                                IEventListener<EntityDiedEvent>,
                                                IEventListener<GameworldInstanceCreatedEvent>
    {
        private readonly EntitySystem mEntitySystem;
        private readonly List<ISpawnGroupDeathListener> mSpawnGroupDeathListeners = new List<ISpawnGroupDeathListener>();

        /// <summary>
        /// Maps each tracked group's Guid to the members still alive; a key exists only while its
        /// list is non-empty, except where the rebuild creates one.
        /// </summary>
        private readonly Dictionary<Guid, List<Entity>> mSpawnGroupEntities =
            new Dictionary<Guid, List<Entity>>(new AotCompatibleComparer<Guid>());

        public SpawnGroupStateChangeTracker(IGameworldInstance instance)
        {
            mEntitySystem = instance.MetaSystemsContext.EntitySystem;

            AddSpawnGroupDeathListener(new SpawnGroupDeathActivityRunner(instance));
        }

        public void On(EntityDespawnedEvent eventData)
        {
            // Despawning and dying go through the same removal, so a group counts as dead once all
            // of its members are gone by either route.
            RemoveEntity(eventData.Entity, ExecuteSpawnGroupDeathListeners);
        }

        public void On(EntityDiedEvent eventData)
        {
            RemoveEntity(eventData.Entity, ExecuteSpawnGroupDeathListeners);
        }

        private void ExecuteSpawnGroupDeathListeners(Turnbased.SpawnGroup.SerializableData spawnGroup)
        {
            // Listeners are called in the order they were added.
            foreach (ISpawnGroupDeathListener spawnGroupDeathListener in mSpawnGroupDeathListeners)
            {
                spawnGroupDeathListener.OnSpawnGroupDied(spawnGroup);
            }
        }

        public void Track(Turnbased.SpawnGroup spawnGroup, IEnumerable<Entity> spawnedEntities)
        {
            // A new Guid is made on every call, so spawning the same group definition twice gives
            // two independently tracked groups.
            var spawnGroupIdentifier = Guid.NewGuid();
            // The enumerable is copied into the list that is stored, so later removals do not
            // touch the caller's collection. If no entities are passed, the stored list is empty
            // and no death is ever reported for it.
            var newlySpawnedEntities = spawnedEntities.ToList();
            mSpawnGroupEntities.Add(spawnGroupIdentifier, newlySpawnedEntities);

            foreach (Entity entity in newlySpawnedEntities)
            {
                mEntitySystem.AddComponent(entity,
                                 new SpawnGroupComponent
                                 {
                                     SpawnGroupData = spawnGroup.PersistentData,
                                     Id = spawnGroupIdentifier
                                 });
            }
        }

        public void AddSpawnGroupDeathListener(ISpawnGroupDeathListener listener)
        {
            mSpawnGroupDeathListeners.Add(listener);
        }

        private void RemoveEntity(Entity entity, Action<Turnbased.SpawnGroup.SerializableData> actionOnSpawnGroupEmpty)
        {
            SpawnGroupComponent spawnGroupComponent;
            // Entities not spawned as part of a group are ignored.
            if (!entity.TryGetComponent(out spawnGroupComponent))
            {
                return;
            }

            List<Entity> spawnGroupEntities;
            if (!mSpawnGroupEntities.TryGetValue(spawnGroupComponent.Id, out spawnGroupEntities))
            {
                Logger.Default.Warning("{0}({1}) not known in SpawnGroupEntities", spawnGroupComponent.Id,
                                      spawnGroupComponent.SpawnGroupData);
                return;
            }

            // Removing an entity that is no longer in the list changes nothing, so a second event
            // for the same entity cannot shrink the group a second time.
            spawnGroupEntities.Remove(entity);

            if (spawnGroupEntities.Count != 0)
            {
                return;
            }

            // The entry is removed before the listeners run, so the empty group is reported only
            // once.
            mSpawnGroupEntities.Remove(spawnGroupComponent.Id);
            actionOnSpawnGroupEmpty(spawnGroupComponent.SpawnGroupData);
        }

        public void On(GameworldInstanceCreatedEvent eventData)
        {
            foreach (var entityAndSpawnGroupComponent in mEntitySystem.GetEntitiesAndComponent<SpawnGroupComponent>())
            {
                Entity entity = entityAndSpawnGroupComponent.Key;
                // Dead or despawned members are left out of the rebuild. For example, a group of
                // three with one dead member is rebuilt with two, and it is reported once those
                // two are gone.
                if (entity.IsAgentDeadOrDespawned())
                {
                    continue;
                }

                var spawnGroupComponent = entityAndSpawnGroupComponent.Value;

                List<Entity> previouslySpawnedEntitiesInSameGroup;
                if (!mSpawnGroupEntities.TryGetValue(spawnGroupComponent.Id, out previouslySpawnedEntitiesInSameGroup))
                {
                    previouslySpawnedEntitiesInSameGroup = new List<Entity>();
                    mSpawnGroupEntities[spawnGroupComponent.Id] = previouslySpawnedEntitiesInSameGroup;
                }

                // The check keeps an entity from being listed twice if the rebuild runs again
                // while entries already exist.
                if (!previouslySpawnedEntitiesInSameGroup.Contains(entity))
                {
                    previouslySpawnedEntitiesInSameGroup.Add(entity);
                }
            }
        }
    }
}
