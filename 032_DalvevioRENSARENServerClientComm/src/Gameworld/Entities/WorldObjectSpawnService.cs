/*
 * Turns a level's world-object definition into an item entity. A definition that names an item
 * uses that item's template and fixed amount. Otherwise the loot table is rolled and the inventory
 * system chooses the quantity. The template and amount are bundled in WorldObjectSpawnData, and an
 * entity is created only when that bundle is valid. The new entity is then given its quantity and
 * a WorldObjectSpawnComponent that records the loot table.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Inventory;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization;
using RENSAREN.Core.Compatibility.Logging;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities
{
    public class WorldObjectSpawnService : IWorldObjectSpawnService
    {
        private readonly IInventorySystem mInventorySystem;
        private readonly IEntityFactory mEntityFactory;

        public WorldObjectSpawnService(IInventorySystem inventorySystem,
                                       IEntityFactory entityFactory)
        {
            mInventorySystem = inventorySystem;
            mEntityFactory = entityFactory;
        }

        public Entity CreateItemFromWorldObjectDefinition(WorldObjectDefinition definition)
        {
            // Item takes precedence: the loot table is rolled only when Item is null.
            WorldObjectSpawnData data = definition.Item == null ? CreateDataFromLootTable(definition) : CreateDataFromItem(definition);

            Entity item = CreateItemWithAmount(data);

            // Null means nothing spawned, for example after an empty loot roll or with an amount
            // of 0. It is returned to the caller as is, with no spawn component.
            if (item != null)
            {
                WorldObjectSpawnComponent spawnComponent = CreateWorldObjectSpawnComponent(definition);
                item.AddComponent(spawnComponent);
            }

            return item;
        }

        /// <summary>
        /// The loot table is copied even when the item came from the definition's Item, so the
        /// component gets it in both branches.
        /// </summary>
        private WorldObjectSpawnComponent CreateWorldObjectSpawnComponent(WorldObjectDefinition definition)
        {
            return new WorldObjectSpawnComponent
                   {
                       LootTable = definition.LootTable
                   };
        }

        private WorldObjectSpawnData CreateDataFromItem(WorldObjectDefinition definition)
        {
            IEntityTemplate template = mEntityFactory.GetEntityTemplate(definition.Item.Id);
            int amount = definition.Item.Amount;
            return new WorldObjectSpawnData(template, amount);
        }

        private WorldObjectSpawnData CreateDataFromLootTable(WorldObjectDefinition definition)
        {
            EntityTemplate template = RollTable(definition.LootTable);

            // An empty roll leaves amount at 0, which IsValid later rejects.
            int amount = 0;
            if (template != null)
            {
                amount = mInventorySystem.GetQuantityFromEntityTemplate(template);
            }

            return new WorldObjectSpawnData(template, amount);
        }

        private Entity CreateItemWithAmount(WorldObjectSpawnData data)
        {
            if (data.IsValid())
            {
                Entity entity = mEntityFactory.CreateEntityFromTemplate(data.Template);
                mInventorySystem.SetQuantity(entity, data.Amount);
                return entity;
            }

            return null;
        }

        private EntityTemplate RollTable(int lootTable)
        {
            List< EntityTemplate > rolledTemplates = mInventorySystem.RollLoot(lootTable);
            // More than one result is logged as an error but not treated as a failure, and the
            // first template is still used.
            if (rolledTemplates.Count > 1)
            {
                Logger.Debug.Error("Loot Table {0} should return only 1 item but returned {1} instead. Using first item only.", lootTable, rolledTemplates.Count);
            }

            if (rolledTemplates.Any())
            {
                return rolledTemplates[0];
            }

            return null;
        }

        private class WorldObjectSpawnData
        {
            public readonly IEntityTemplate Template;
            public readonly int Amount;

            public WorldObjectSpawnData(IEntityTemplate template, int amount)
            {
                Template = template;
                Amount = amount;
            }

            public bool IsValid()
            {
                // Validity needs both a template and a positive amount. For example, an Item with
                // Amount 0 or -2 yields no entity.
                return Template != null && Amount > 0;
            }
        }
    }
}
