/*
 * Announces the entities already present when a simulation starts, so that listeners treat them as
 * spawned. Each entity with a position component gets a spawn event marked as existing, then a
 * spawn visualization event. Area of effect entities then have their areas loaded through an
 * activity. Finally, a full detection update runs and its result is published as a visualization
 * item. Stopping does nothing.
 */
using Dalvevio.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.CommandProcessing;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using Dalvevio.RENSAREN.ServerClientCommons.Trigger;
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Turnbased
{
    public class SpawnFromEntityPositionSimulationStateListener : AnEventPublisher, ISimulationStateListener
    {
        public void OnStart(IGameworldInstance gameworldInstance, ISimulation simulation)
        {
            foreach (KeyValuePair<Entity, IPositionComponent> entityAndPosition in gameworldInstance.MetaSystemsContext.EntitySystem.GetEntitiesAndComponent<IPositionComponent>())
            {
                // IsExistingEntity marks this as a replay of an entity already in the world rather
                // than a new spawn.
                Publish(new EntitySpawnedEvent
                {
                    Entity = entityAndPosition.Key,
                    IsExistingEntity = true
                });
                Publish(new EntitySpawnVisualizationEvent
                {
                    Entity = entityAndPosition.Key,
                    SpawnInventoryItemAsWorldObject = true
                });
            }

            foreach (KeyValuePair<Entity, AreaOfEffectComponent> entityAndAreaOfEffect in gameworldInstance.MetaSystemsContext.EntitySystem.GetEntitiesAndComponent<AreaOfEffectComponent>())
            {
                // TryRunActivity is used with a fresh null context per entity, and no source
                // entity is passed.
                gameworldInstance.ActivitySystem.TryRunActivity(GameLogicIDs.Activities.LoadAreaOfEffect, new NullTriggerActivityContext(), entityAndAreaOfEffect.Key, entityAndAreaOfEffect.Key.GetAgentGridPosition(), null, null, 0);
            }

            // Runs only after every spawn has been announced and every area loaded, so the first
            // perception pass covers all of them.
            PerceptionResult initialPerceptionResult = gameworldInstance.DetectionSystem.UpdateAllEntities();
            gameworldInstance.VisualizationPublisher.Publish(gameworldInstance.VisualizationItemFactory.CreateDetectionSystemUpdateItem(initialPerceptionResult));
        }

        public void OnStop(IEnumerable<int> victoriousPlayers)
        {
            //nothing to be done
        }
    }
}
