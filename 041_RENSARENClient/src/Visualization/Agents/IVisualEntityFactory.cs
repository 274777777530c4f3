/*
 * Factory contract that builds visual entities from gameworld data. Character agents come from
 * spawn visualization data; interactive objects, world objects, world-map agents and nodes,
 * inventory items and multi-loot items come from a bare Entity. It also exposes the identifiable
 * game-object registry, loads the prefab for a spawn entity's template, and updates a visual
 * entity's character controller.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.VisualizationEvents;
using RENSAREN.Client.UserInterface.ViewModels.Inventory;
using UnityEngine;
namespace RENSAREN.Client.Visualization.Agents
{
    public interface IVisualEntityFactory
    {
        IIdentifiableGameObjectRegistry IdentifiableGameObjectRegistry { get; }
        IVisualEntity CreateCharacterAgent(CharacterSpawnVisualizationData spawnData);
        IVisualEntity CreateInteractiveObject(Entity entity);
        IVisualEntity CreateWorldObject(Entity entity);
        IVisualMetaAgentEntity CreateWorldMapAgent(Entity entity);
        IVisualWorldMapNodeEntity CreateWorldMapNode(Entity entity);
        IVisualInventoryItemEntity CreateInventoryItem(Entity entity);
        IInventoryVisualEntity CreateMultiLootItem(Entity entity);
        GameObject LoadPrefabFromTemplate(Entity spawnEventEntity);
        void UpdateCharacterController(IVisualEntity entity);
    }
}
