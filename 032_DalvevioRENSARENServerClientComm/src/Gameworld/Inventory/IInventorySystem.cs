using System;
using System.Collections.Generic;
using Dalvevio.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Events;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.Items;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Inventory
{
    /// <summary>
    /// Provides a interface to the Inventory System.
    /// </summary>
    public interface IInventorySystem: IEventSystemInterest {

        /// <summary>
        /// Creates an instance of the item type that has the passed id and adds it to the passed entity.
        /// </summary>
        /// <param name="itemId">The item id.</param>
        /// <param name="entity">The target entity.</param>
        /// <param name="quantity">The quantity of the item type created.</param>
        /// <returns>The item entity created.</returns>
        Entity CreateAndAddItem(int itemId, Entity entity, int quantity = 1);

		/// <summary>
		/// overload to check what kind of type has to be added
		/// </summary>	
		bool TryAdd(Entity item, Entity entity, bool publishEvent = true, bool expandSlotSize=true) ;
		/// <summary>
		/// Places the item into the given slot. When expandSlotSize is false, a slot that is
		/// already full is not enlarged to take the item.
		/// </summary>
		bool TryAdd(Entity item, Entity entity, Slot slot, bool publishEvent = true, bool expandSlotSize=true);
        /// <summary>
        /// Same as the slot overload, but it targets a fixed position inside the slot instead of
        /// the first free one.
        /// </summary>
        bool TryAdd(Entity item, Entity entity, Slot slot, int slotIndex, bool publishEvent = true, bool expandSlotSize = true);
        /// <summary>
        /// Drops stacks that have reached a quantity of zero, so that they no longer occupy slots.
        /// </summary>
        void RemoveEmptyItemStacks(Entity entity);
        /// <summary>
        /// When fullStack is false, only part of a stacked item is removed instead of the whole
        /// stack.
        /// </summary>
        bool RemoveItemFromEntity(Entity item, Entity fromEntity, bool changeStage = true, bool fullStack = true);
        bool RemoveItemFromSlot(Entity item, Entity fromEntity, Slot slot, bool fullStack = true);
        /// <summary>
        /// An amount of 0 is the default; any other value is the number of units to destroy from
        /// the stack.
        /// </summary>
        bool DestroyItemFromEntity(Entity item, Entity fromEntity, int amount = 0);

        bool MoveItemFromEntityToEntity(Entity item, Entity from, Entity to);
        bool MoveItemFromSlotToSlot(Entity item, Entity from, Slot fromSlot, Entity to, Slot toSlot);
        bool MoveItemFromSlotToSlot(Entity item, Entity from, Slot fromSlot, Entity to, Slot toSlot, int index);
        /// <summary>
        /// Both items, owners, slots and indices are passed so that each item can take the other's
        /// position in one call.
        /// </summary>
        bool TrySwapItems(Entity sourceItem, Entity targetItem, Entity sourceEntity, Entity targetEntity, Slot sourceSlot, Slot targetSlot, int sourceSlotIndex, int targetSlotIndex);

        bool DoesItemFitInInventory(Slot slot, Entity item);
        bool CanItemBeRemovedFromEntity(Entity item, Entity fromEntity);
        /// <summary>
        /// Reports why the last operation returned false. Read it right after the failing call,
        /// since a later call can replace it.
        /// </summary>
        int GetLastErrorCode();

        int GetItemSize(Entity item);
        int GetItemSize(int itemId);
        int GetItemCount(int id, SlotsComponent slotsComponent);
        int GetItemCountWithSkill(int skillID, Entity entity);
        /// <summary>
        /// Despite the parameter name, this takes a Slot, not an entity.
        /// </summary>
        int GetNumberOfFreeSlots(Slot entity);
        bool AllowsAnyMoreItems(Slot slot);
        int GetSlotType(Entity entity, Slot slot);
        Slot FindSlotOfItem(Entity entity, Entity item);
        int FindSlotIndexOfItem(Entity entity, Slot slot);


        Entity GetItemById(int id, SlotsComponent slotsComponent);
        /// <summary>
        /// Each pair links a slot id to its priority for placing the given item.
        /// </summary>
        List<KeyValuePair<int, int>> GetSlotsOrderedByPriority(Entity item, SlotsComponent slotsComponent);
        IEnumerable<Entity> GetItemsById(int id, SlotsComponent slotsComponent);

        int GetSlotIndex(Slot slot, Entity item);

        /// <summary>
        /// Moves an item stack from one entity to another. The entities need to own a InventoryComponent.
        /// Further, both item stacks need to be capable of being merged. The target stack can have limited capacity (only fraction will be moved then).
        /// </summary>
        /// <param name="itemStack">The stack that is to be moved.</param>
        /// <param name="amount">The amount of how much is to be moved.</param>
        /// <param name="sourceEntity">The source entity.</param>
        /// <param name="targetEntity">The target entity.</param>
        /// <returns>True if the move has been successful; false otherwise.</returns>
        bool MoveItemStack(Entity itemStack, int amount, Entity sourceEntity, Entity targetEntity);
        /// <summary>
        /// movedAmount reports how much was actually moved, which can be less than amount when the
        /// target stack has limited capacity.
        /// </summary>
        bool MoveItemStack(Entity itemStack, int amount, Entity sourceEntity, Entity targetEntity, Slot slot, int slotIndex, out float movedAmount);

        /// <summary>
        /// Merges two item stacks. The item stacks need to be part of the specified entities and they need to have room for items (capacity).
        /// </summary>
        /// <param name="sourceStack">The source stack.</param>
        /// <param name="sourceEntity">The source entity.</param>
        /// <param name="targetStack">The target stack.</param>
        /// <param name="targetEntity">The target entity.</param>
        /// <returns><c>true</c> if the merge has been successful; <c>false</c> otherwise.</returns>
        bool MergeItemStacks(Entity sourceStack, Entity sourceEntity, Entity targetStack, Entity targetEntity, out float movedAmount);

        /// <summary>
        /// Check whether two item stacks can be merged (having the same default item and enough free capacity as well as not been dropped).
        /// </summary>
        /// <param name="sourceStack">The source stack.</param>
        /// <param name="targetStack">The target stack.</param>
        /// <returns><c>true</c> if the two stacks can be merged; <c>false</c> otherwise.</returns>
        bool ItemsCanBeStacked(Entity sourceStack, Entity targetStack);

        /// <summary>
        /// Determines whether the specified item is a stackable item.
        /// </summary>
        /// <param name="item">The item entity.</param>
        /// <returns><c>true</c> if the specified item is stackable; <c>false</c> otherwise.</returns>
        bool IsStackableItem(Entity item);

        /// <summary>
        /// From all item stacks in a inventory, find one which is mergable with the specified one..
        /// </summary>
        /// <param name="entity">The entity holding the item stack(s).</param>
        /// <param name="typeOfItem">The item stack.</param>
        /// <returns>The item stack if such one exists; null otherwise.</returns>
        Entity FindMergableStack(Entity entity, Entity typeOfItem);

        /// <summary>
        /// Determines whether the specified entity is an stackable entity and has free space. 
        /// </summary>
        /// <param name="stack">The entity that is to be checked.</param>
        /// <returns><c>true</c> if the entity represents an item stack which has still capacities left for items; <c>false</c> otherwise.</returns>
        bool IsItemStackWithCapacity(Entity stack);
        /// <summary>
        /// Checks whether the item is held by the entity's inventory.
        /// </summary>
        bool OwnsItem(Entity entity, Entity item);
        Entity GetOwner(Entity item);

        /// <summary>
        /// Gets the item from the specified entity's composition.
        /// </summary>
        /// <param name="target">The target entity.</param>
        /// <param name="slotId">The slot identifier.</param>
        /// <param name="slotIndex">Index of the slot.</param>
        /// <returns>The item entity if such exists; null otherwise.</returns>
        Entity GetItem(Entity target, int slotId, int slotIndex);

        /// <summary>
        /// Gets the slot from the specified entity's composition.
        /// </summary>
        /// <param name="entity">The entity.</param>
        /// <param name="slotId">The slot identifier.</param>
        /// <returns>The slot if such exists; null otherwise.</returns>
        Slot GetSlot(Entity entity, int slotId);

        /// <summary>
        /// Rolls the loot for a specified loot table and spawns it to the entity.
        /// </summary>
        /// <param name="entity">The entity which shall receive the loot.</param>
        /// <param name="lootTableId">The loot table identifier.</param>
        void RollLootAndCreateItems(Entity entity, int lootTableId);

        /// <summary>
        /// Rolls the loot for a specified loot table and returns a list of entity templates.
        /// </summary>
        /// <param name="lootTableId">The loot table identifier.</param>
        /// <returns>The list of entity templates of rolled items.</returns>
        List<EntityTemplate> RollLoot(int lootTableId);

        /// <summary>
        /// Gets the quantity from entity template.
        /// </summary>
        /// <param name="template">The template.</param>
        /// <returns></returns>
        int GetQuantityFromEntityTemplate(IEntityTemplate template);

        /// <summary>
        /// Sets the quantity of an itemstack.
        /// </summary>
        /// <param name="entity">The item/stack entity.</param>
        /// <param name="quantity">The quantity.</param>
        void SetQuantity(Entity entity, int quantity);

        /// <summary>
        /// Returns the default skill granted by the item the entity currently has selected.
        /// </summary>
        int GetCurrentSelectedItemDefaultSkill(Entity entity);

        int GetItemDefaultSkill(Entity item);

        /// <summary>
        /// Checks if current selected item of entity grants skill
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="skillId"></param>
        /// <returns></returns>
        bool CurrentSelectedItemHasSkill(Entity entity, int skillId);

        /// <summary>
        /// Dispose the returned handle to resume the suspended initialize operations; a using block
        /// keeps this scoped.
        /// </summary>
        IDisposable SuspendInitializeOperations();
    }
}
