using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.Items;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Inventory;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza.Inventory
{
    /// <summary>
    /// Multilootcontainer creator
    /// </summary>
    public class MultiLootContainerCreator
    {
        /// <summary>
        /// gameworld instance
        /// </summary>
        private IGameworldInstance mGameworldInstance;

        /// <summary>
        /// inventory system
        /// </summary>
        private IInventorySystem mInventorySystem;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="instance">instance of gameworld</param>
        public MultiLootContainerCreator(IGameworldInstance instance)
        {
            this.mGameworldInstance = instance;
            this.mInventorySystem = instance.MetaSystemsContext.InventorySystem;
        }

        /// <summary>
        /// Creates a container entity to mimic loot from a multiple of loots that has been looted.
        /// </summary>
        /// <param name="gameworldInstance">The gameworld instance.</param>
        /// <param name="position">The grid position of the container.</param>
        /// <param name="targets">The looted entities.</param>
        /// <param name="name">The container name.</param>
        /// <param name="useFixedInventorySize">
        /// Fixed inventory size means that the original entities in the slot
        /// did not want the capacity limit to change.
        /// </param>
        /// <returns>The created container.</returns>
        private Entity CreateTemporaryLootEntity(IGameworldInstance gameworldInstance, global::RENSAREN.Core.Compatibility.Math.IntVector2D position, IEnumerable<Entity> targets, string name, bool useFixedInventorySize)
        {
            // If the creation with the second argument returns null, creation is retried from the
            // same template without it.
            var container = gameworldInstance.EntityFactory.CreateEntityFromTemplateId(GameLogicIDs.InteractiveObjects.GenericMultiLoot, 99999);

            if (container == null)
            {
                container = gameworldInstance.EntityFactory.CreateEntityFromTemplateId(GameLogicIDs.InteractiveObjects.GenericMultiLoot);
            }

            // Every container gets the same fixed name. The display name goes into its own
            // component.
            container.AddComponent(new Components.NameComponent { Name = "MultiLootContainer" });
            container.AddComponent(new Components.MultiLootContainerNameComponent { Name = name });
            gameworldInstance.EntityService.SpawnMultiLootContainer(container, position);

            // Only the first slot of the template is used. The template must have at least one
            // slot, or the Value access throws.
            Slot tempSlot = container.GetComponent<Components.Items.SlotsComponent>().Slots.FirstOrDefault().Value;
            // A large temporary size lets the looted items be added before the real size is known.
            // The size is replaced below.
            tempSlot.InventorySize = 500; // garbage value initially

            // Calculating the size also moves the items into tempSlot, so this call has a side
            // effect and must come before the resize.
            int inventorySize = CalcInventorySize(targets, useFixedInventorySize, tempSlot, container);

            int size;
            int width;

            CalcSize(inventorySize, out size, out width);

            tempSlot.InventorySize = size;
            tempSlot.InventoryWidth = width;

            return container;
        }

        private int AddToSlot(Entity entity, Entity item, Slot slot, bool publishEvents)
        {
            // The size is counted even when the item is not added, so items without an interaction
            // component still take up space.
            int size = mInventorySystem.GetItemSize(item);
            if (item.HasComponent<Components.InventoryItemInteractionComponent>())
            {
                mInventorySystem.TryAdd(item, entity, slot, publishEvents, false);
            }
            return size;
        }

        private int CalcInventorySize(IEnumerable<Entity> targets, bool useFixedInventorySize, Slot tempSlot, Entity entity)
        {
            int inventorySize = 0;
            foreach (var target in targets)
            {
                Components.Items.SlotsComponent slots;
                Components.ItemInfoComponent itemInfo;
                if (target.TryGetComponent(out itemInfo))
                {
                    // A target that is itself an item is added directly, with events published.
                    // Its own slots are not visited.
                    inventorySize += AddToSlot(entity, target, tempSlot, true);
                    continue;
                }

                if (!target.TryGetComponent(out slots)) { continue; }
                foreach (int slotId in slots.Slots.Keys)
                {
                    Slot slot = slots.Slots[slotId];
                    // With a fixed size, the original slot capacities are added up. Otherwise only
                    // the sizes of the items actually present are added.
                    if (useFixedInventorySize)
                    {
                        inventorySize += slot.InventorySize;
                    }

                    foreach (Entity item in slot.Items)
                    {
                        // Nested items are added without events, unlike directly looted items.
                        int itemSize = AddToSlot(entity, item, tempSlot, false);
                        if (!useFixedInventorySize)
                        {
                            inventorySize += itemSize;
                        }
                    }
                }
            }
            return inventorySize;
        }

        /// <summary>
        /// Determines how large the inventory should be.
        /// 6 at most per row.
        /// Num rows: based on original inventory size.
        /// </summary>
        /// <param name="originalSize">The original inventory size.</param>
        /// <param name="size">The resulting inventory size.</param>
        /// <param name="width">The resulting inventory width.</param>
        public void CalcSize(int originalSize, out int size, out int width)
        {
            // The width grows in steps of 2 until width times 6 reaches the original size. For
            // example, 13 gives width 4, since 2×6 is less than 13 and 4×6 is at least 13.
            int widthMult = 6;

            width = 2;
            int rowCount;

            while (true)
            {
                int sizeAtWidth = (width * widthMult);
                if (originalSize <= sizeAtWidth) { break; }
                width += 2;
            }

            // There is always at least one spare row, and a second one when there is a remainder.
            // For 13 and width 4: 13/4 = 3, plus 1, plus 1 gives 5 rows, so size = 20. A size of 0
            // gives width 2 and size 2.
            rowCount = (originalSize / (width)) + 1;
            if (originalSize % width > 0)
            {
                rowCount++;
            }
            size = rowCount * width;
        }

        /// <summary>
        /// Converts nested slots into a single slot so we don't mind breaking the slot system
        /// by passing the inventory slots of multiple characters to the backpacks of a single
        /// one.
        /// </summary>
        /// <param name="lootedEntities">The looted entities.</param>
        /// <returns>The created container, or null if none was created.</returns>
        public Entity Create(IEnumerable<Entity> lootedEntities)
        {
            Components.IPositionComponent position;
            Entity entity = null;

            // The first looted entity supplies the position, so the sequence must not be empty. If
            // a multi-loot identifier already exists at that grid position, null is returned and
            // no container is created.
            if (lootedEntities.First().TryGetComponent(out position)
                && this.mGameworldInstance.MetaSystemsContext.EntitySystem.Query(p => p.HasComponent<Metagameplay.Components.MultiLootIdentifierComponent>() && p.GetComponent<Metagameplay.Components.MultiLootIdentifierComponent>().Position == position.GridPosition).FirstOrDefault() == null)
            {
                string name = "";
                bool useFixedInventorySize = false;
                // Count and ElementAt enumerate the sequence again, and so do later steps. A lazy
                // sequence is therefore evaluated several times.
                if (lootedEntities.Count() == 1)
                {
                    Entity first = lootedEntities.ElementAt(0);
                    name = first.GetName();
                    // A fixed inventory size applies only to a single looted entity that has
                    // slots. With several targets the size is always summed from the item sizes.
                    useFixedInventorySize = first.HasComponent<Components.Items.SlotsComponent>();
                }
                else
                {
                    name = "Inventory.GenericInventory";
                }
                entity = CreateTemporaryLootEntity(
                    this.mGameworldInstance, 
                    position.GridPosition,
                    lootedEntities, 
                    name,
                    useFixedInventorySize);
            }

            return entity;
        }
    }
}
