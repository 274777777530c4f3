/*
 * Spawns, despawns and destroys entities in the gameworld and joins the event system. Every spawn
 * call returns a LogicSpawnResult, and four of them also take the trigger activity context behind
 * them. World objects can come from an existing entity, a template id or a definition, and world
 * map agents are tied to a graph node.
 */
using Dalvevio.Events;
using RENSAREN.Core.Compatibility.Math;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.NodeGraph;
using System.Collections.Generic;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities
{
    public interface IEntityService : IEventSystemInterest
    {
        LogicSpawnResult SpawnAgent(SpawnGroupId spawngroupId, CharacterSpawnInfo spawnInfo, string spawnManagerTag, ITriggerActivityContext triggerActivityContext);

        LogicSpawnResult SpawnInteractiveObject(InteractiveObjectDefinition definition, ITriggerActivityContext triggerActivityContext);

        LogicSpawnResult SpawnWorldObject(Entity entity, IntVector2D position, ITriggerActivityContext triggerActivityContext);
        
        LogicSpawnResult CreateFromTemplateAndSpawnWorldObject(int templateId, IntVector2D position, ITriggerActivityContext triggerActivityContext);
        
        LogicSpawnResult CreateFromTemplateAndSpawnWorldObject(WorldObjectDefinition definition);

        void DespawnWorldObject(Entity entity);

        void DespawnWorldMapAgent(Entity entity);

        LogicSpawnResult SpawnWorldMapAgent(Entity entity, IGraphNode graphNode);

        LogicSpawnResult SpawnWorldMapNode(Entity entity);

        /// <summary>
        /// Publishes for a whole list of spawned entities in one call rather than for each entity.
        /// </summary>
        void PublishSpawnMoveEvents(List<Entity> spawnedEntities);

        LogicSpawnResult SpawnInventoryItem(Entity entity);

        void DestroyEntity(Entity entity);

        LogicSpawnResult SpawnMultiLootContainer(Entity entity, IntVector2D position);

        /// <summary>
        /// Returns nothing, unlike SpawnInteractiveObject, and works on an entity that already
        /// exists.
        /// </summary>
        void SetupInteractiveObjectFromDefinition(Entity entity, InteractiveObjectDefinition definition);
    }
}
