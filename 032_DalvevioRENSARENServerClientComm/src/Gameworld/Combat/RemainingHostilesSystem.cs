/*
 * Keeps a set of entities that are hostile to the player side and still able to act, and mirrors
 * the set's size into a status value on the environment entity. An entity joins when it is an
 * enemy of the first player agent found and is not dead, unconscious, despawned, pacified or
 * panicking. This happens either through a full scan on BattleReadyForTurnEvent or through its own
 * EntitySpawnedEvent. It leaves on EntityDespawnedEvent, or when a tracked entity's health,
 * awareness or visual state changes to a specific id. Every add or remove republishes the count by
 * running an activity on the environment entity.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.Events;
using Dalvevio.GameLogic.Framework;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Awareness;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Trigger;
using Dalvevio.Events;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.Items;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Combat
{
    public class RemainingHostilesSystem : IRemainingHostilesSystem, IGameworldSystem
    {
        private const int HostilesRemainingStatusValueId = 524311;
        private const int SetStatusValueActivityId = 393242;
        private const int DespawnedVisualStateId = 1441808;
        private const int DeadHealthStateId = 1441905;
        private const int UnconsciousAwarenessStateId = 1441800;

        private readonly IGameworldInstance mGameworldInstance;
        private readonly EntitySystem mEntitySystem;
        /// <summary>
        /// The tracked hostiles; its Count is the published value, and the set ignores duplicates.
        /// </summary>
        private readonly HashSet<Entity> mHostileEnemies = new HashSet<Entity>();
        /// <summary>
        /// Read once from the environment entity in the constructor; every enemy test goes through
        /// it.
        /// </summary>
        private readonly TeamInfoComponent mTeamInfoComponent;

        public RemainingHostilesSystem(IGameworldInstance gameworldInstance)
        {
            mGameworldInstance = gameworldInstance;
            mEntitySystem = mGameworldInstance.MetaSystemsContext.EntitySystem;
            mTeamInfoComponent = gameworldInstance.EnvironmentEntity.GetComponent<TeamInfoComponent>();
        }

        /// <summary>
        /// Adds every positioned entity that is an enemy of the player and still active. The scan
        /// only adds: entities that no longer match stay until a state change or despawn removes
        /// them. The count is republished even when nothing was added.
        /// </summary>
        public void On(BattleReadyForTurnEvent eventData)
        {
            var playerAgentEntity = GetAPlayerEntity();
            // Without a player agent there is no side to compare against, so both the scan and the
            // publish are skipped.
            if (playerAgentEntity == null)
            {
                return;
            }

            var aiAgentEntities = mEntitySystem.GetEntitiesWithComponent<IPositionComponent>();
            foreach (var entity in aiAgentEntities.Where(e =>
                mTeamInfoComponent.AreEnemies(e, playerAgentEntity) &&
                !e.IsAgentDeadOrUnconscious() &&
                !e.IsAgentDespawned() &&
                !e.IsAgentPacified() &&
                !e.IsAgentPanic()))
            {
                if (!mHostileEnemies.Contains(entity))
                {
                    mHostileEnemies.Add(entity);
                }
            }
            SetRemainingHostileStatusValue();
        }

        /// <summary>
        /// Applies the same tests as the scan to a newly spawned entity. An entity that is already
        /// tracked returns early without republishing.
        /// </summary>
        public void On(EntitySpawnedEvent eventData)
        {
            if (mHostileEnemies.Contains(eventData.Entity))
            {
                return;
            }
            var playerAgentEntity = GetAPlayerEntity();
            if (playerAgentEntity == null)
            {
                return;
            }

            var entity = eventData.Entity;
            if (!mTeamInfoComponent.AreEnemies(entity, playerAgentEntity))
            {
                return;
            }
            if (entity.IsAgentDeadOrUnconscious() ||
                entity.IsAgentDespawned() ||
                entity.IsAgentPacified() ||
                entity.IsAgentPanic())
            {
                return;
            }

            AddHostileEntity(eventData.Entity);
        }

        private void AddHostileEntity(Entity entity)
        {
            mHostileEnemies.Add(entity);
            SetRemainingHostileStatusValue();
        }

        /// <summary>
        /// Publishes only when the environment entity has a StatusValueContainer; otherwise the
        /// count stays in memory. The context carries the target status value id and the count, so
        /// three tracked hostiles send a Value of 3.
        /// </summary>
        private void SetRemainingHostileStatusValue()
        {
            if (mGameworldInstance.EnvironmentEntity.HasComponent<StatusValueContainer>())
            {
                var context = new TriggerActivityContext(new Dictionary<string, float>(), new Dictionary<string, string>());
                context.AddNumber(GameLogic.TriggerActivity.ContextEntries.StatusValueId, HostilesRemainingStatusValueId);
                context.AddNumber(GameLogic.TriggerActivity.ContextEntries.Value, mHostileEnemies.Count);

                // No grid position is involved, so InvalidVector is passed along with the
                // environment entity.
                mGameworldInstance.ActivitySystem.TryRunActivity(SetStatusValueActivityId,
                    context,
                    mGameworldInstance.EnvironmentEntity, global::RENSAREN.Core.Compatibility.Math.IntVector2D.InvalidVector);
            }
        }

        /// <summary>
        /// Returns the first entity with IsPlayerAgentComponent, or null when there is none; all
        /// enemy tests compare against this one agent.
        /// </summary>
        private Entity GetAPlayerEntity()
        {
            return mEntitySystem.GetEntitiesWithComponent<IsPlayerAgentComponent>().FirstOrDefault();
        }

        /// <summary>
        /// Acts only on tracked entities and dispatches on the changed component's type. Other
        /// component types are ignored.
        /// </summary>
        public void On(StateChangeEvent eventData)
        {
            if (!mHostileEnemies.Contains(eventData.Entity))
            {
                return;
            }

            if (eventData.Component is HealthStateComponent)
            {
                HealthStateComponentChanged(eventData);
            }
            else if (eventData.Component is AwarenessStateComponent)
            {
                AwarenessStateComponentChanged(eventData);
            }
            else if (eventData.Component is VisualStateComponent)
            {
                VisualStateComponentChanged(eventData);
            }
        }

        private void VisualStateComponentChanged(StateChangeEvent eventData)
        {
            var playerAgentEntity = GetAPlayerEntity();
            if (playerAgentEntity == null)
            {
                return;
            }

            // Visual changes are ignored for entities that are not enemies or are pacified. Panic
            // does not block this path.
            if (!mTeamInfoComponent.AreEnemies(eventData.Entity, playerAgentEntity) || eventData.Entity.IsAgentPacified())
            {
                return;
            }

            if (eventData.NewState.Id == DespawnedVisualStateId)
            {
                RemoveHostileEntity(eventData.Entity);
            }
        }

        private void HealthStateComponentChanged(StateChangeEvent eventData)
        {
            var playerAgentEntity = GetAPlayerEntity();
            if (playerAgentEntity == null)
            {
                return;
            }

            // Health changes are ignored for entities that are not enemies, are pacified or are
            // panicking, so such an entity stays counted on this path even when its new state is
            // the dead id.
            if (!mTeamInfoComponent.AreEnemies(eventData.Entity, playerAgentEntity) || eventData.Entity.IsAgentPacified() || eventData.Entity.IsAgentPanic())
            {
                return;
            }

            if (eventData.NewState.Id == DeadHealthStateId)
            {
                RemoveHostileEntity(eventData.Entity);
            }
        }

        private void AwarenessStateComponentChanged(StateChangeEvent eventData)
        {
            var playerAgentEntity = GetAPlayerEntity();
            if (playerAgentEntity == null)
            {
                return;
            }

            // Awareness changes are ignored for entities that are not enemies or are panicking.
            // Pacified entities can still be removed here.
            if (!mTeamInfoComponent.AreEnemies(eventData.Entity, playerAgentEntity) || eventData.Entity.IsAgentPanic())
            {
                return;
            }

            if (eventData.NewState.Id == UnconsciousAwarenessStateId)
            {
                RemoveHostileEntity(eventData.Entity);
            }
        }

        /// <summary>
        /// Removes without any checks. An untracked entity leaves the set unchanged, but the count
        /// is still republished.
        /// </summary>
        public void On(EntityDespawnedEvent eventData)
        {
            RemoveHostileEntity(eventData.Entity);
        }

        /// <summary>
        /// Removal and publish are paired, just as in AddHostileEntity, so the status value follows
        /// every change.
        /// </summary>
        private void RemoveHostileEntity(Entity entity)
        {
            mHostileEnemies.Remove(entity);
            SetRemainingHostileStatusValue();
        }

    }
}
