/*
 * Manages item entities stored in the slot grids of entities that have a SlotsComponent. It
 * places, moves, swaps, stacks, removes and destroys items, and creates items from templates or
 * rolled loot tables. Each slot keeps an Items list plus an Inventory map from grid cell index to
 * item. Placement checks the slot condition, finds cells that fit the item's boolean mask, then
 * AddItem writes both structures and publishes inventory events. Equipped items with an
 * AdditionalInventorySpaceComponent enlarge another slot by their item-slot-count value;
 * SlotSizeExpansion and SlotSizeReduction keep that extra size in step, and reduction refuses when
 * stored items would no longer fit. The entity service and gameworld instance come only from
 * GameworldInstanceCreatedEvent, so they are null until that event arrives.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions.Loot;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions.LootConditions;
using Dalvevio.RENSAREN.ServerClientCommons.Events;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.Items;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Items;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Systems;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.StaticGameData;
using RENSAREN.Core.Compatibility.Coverage;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Inventory
{
	/// <summary>
	/// Reacts to component, load, stage, status-value and despawn events, and reports changes
	/// through its AnEventPublisher base as InventoryChangedEvent, InventoryItemAddedEvent,
	/// InventoryItemRemovedEvent and InventorySizeChangedEvent.
	/// </summary>
	public class InventorySystem : AnEventPublisher, IInventorySystem, IEventSystemInterest,
		IEventListener<ComponentAddedEvent<SlotsComponent>>,
		IEventListener<GameworldInstanceCreatedEvent>,
		IEventListener<EntitySystemLoadedEvent>,
		IEventListener<EntityStageChangedEvent>,
		IEventListener<ComponentAddedEvent<StartItemsComponent>>,
		IEventListener<StatusValueChangedEvent>,
		IEventListener<EntityDespawnedEvent>
    {
        /// <summary>
        /// Built by GetItemSlotSizePreview: names the slot an equipped item enlarges and the status
        /// value that holds by how much. AdditionalSize reads the status value on every access, so
        /// it follows later changes, and the cast truncates (3.9 becomes 3).
        /// </summary>
        private class SlotSizePreview
        {
            public int TargetSlotId;
            public StatusValue StatusValue;

            public int AdditionalSize
            {
                get { return (int)StatusValue.Value; }
            }
        }

	    /// <summary>
	    /// Sets the suspend flag when constructed and clears it on Dispose, so the start-item
	    /// handlers do nothing inside a using block. The flag is a single bool, so disposing an
	    /// inner scope clears it even while an outer scope is still open.
	    /// </summary>
	    public class InventorySystemSuspendScope : IDisposable
	    {
		    readonly InventorySystem mInventorSystem;
		    
		    public InventorySystemSuspendScope(InventorySystem inventorSystem)
		    {
			    this.mInventorSystem = inventorSystem;
				mInventorSystem.mSuspendInventoryInitialization = true;
		    }

		    public void Dispose()
		    {
				mInventorSystem.mSuspendInventoryInitialization = false;
			}
	    }

        /// <summary>
        /// The amount status value marks an item as a stack and holds its count. The
        /// item-slot-count value is the extra size a worn container grants. The slot template id
        /// picks the inventory slot that CanItemBeRemovedFromEntity checks.
        /// </summary>
        private const int AmountStatusValueId = 262145;
        private const int MinValueStatusValueId = 262146;
        private const int ItemSlotCountStatusValueId = 262348;
        private const int InventorySlotTemplateId = 2293860;

        private readonly IEntityFactory                 mEntityFactory;
        private readonly MetaSystemsContext             mMetaSystems;
        private readonly IRandomNumberGenerator         mRandomNumberGenerator;
        private readonly IStaticData                    mStaticData;

        /// <summary>
        /// Set only by the GameworldInstanceCreatedEvent handler together with mGameworldInstance.
        /// SpawnItem skips its work while this is null.
        /// </summary>
        private IEntityService                          mEntityService;
        private IGameworldInstance                      mGameworldInstance;

		/// <summary>
		/// Read by both start-item handlers; toggled only through InventorySystemSuspendScope.
		/// </summary>
		private bool mSuspendInventoryInitialization = false;

	    /// <summary>
	    /// Returned by GetItemsById when there are no slots; this is one static list shared by
	    /// every caller and every instance.
	    /// </summary>
	    private static readonly      IEnumerable<Entity>    sEmptyItemList = new List<Entity>();
		
		/// <summary>
		/// Written only by SlotSizeReduction, with -1 when the enlarged slot's own items would
		/// exceed the reduced size and -2 when the combined count would. Nothing resets it after a
		/// success, so it describes the latest refusal rather than the latest call.
		/// </summary>
		private int mLastErrorCode;

        public InventorySystem(MetaSystemsContext metaSystems, IEntityFactory entityFactory, IStaticData staticData, IRandomNumberGenerator randomNumberGenerator)
        {
            mMetaSystems = metaSystems;
            mStaticData = staticData;
            mEntityFactory = entityFactory;
            mRandomNumberGenerator = randomNumberGenerator;
        }

        public int GetLastErrorCode()
        {
	        return mLastErrorCode;
        }

	    /// <summary>
	    /// Callers wrap entity setup in the returned scope to stop start items from being created
	    /// while both components are being attached.
	    /// </summary>
	    public IDisposable SuspendInitializeOperations()
	    {
			return new InventorySystemSuspendScope(this);
	    }

        /// <summary>
        /// Start items need both a SlotsComponent and a StartItemsComponent. This handler and the
        /// StartItemsComponent handler together cover either order of arrival. ToList takes a
        /// snapshot of the components before InitializeInventory creates items.
        /// </summary>
        public void On(ComponentAddedEvent<SlotsComponent> eventData)
		{
			if (mSuspendInventoryInitialization)
				return;

			var startItemsComponents = eventData.Entity.GetComponents<StartItemsComponent>().ToList();

			if (startItemsComponents.Any())
			{				
				// Each StartItemsComponent is handled separately. InitializeInventory empties its
				// lists afterwards, so a later event for the same component creates nothing.
				foreach (var c in startItemsComponents)
				{
					InitializeInventory(eventData.Entity, c);
				}
			}
		}

		public void On(ComponentAddedEvent<StartItemsComponent> eventData)
		{
			if (mSuspendInventoryInitialization)
				return;

			// Without slots the start items stay in the component until a SlotsComponent is added
			// and the handler above picks them up.
			if (eventData.Entity.HasComponent<SlotsComponent>())
			{
				InitializeInventory(eventData.Entity, eventData.Component);
			}
		}

		/// <summary>
		/// Every item in every slot is moved to the holder's current stage, so stored items follow
		/// their holder.
		/// </summary>
		public void On(EntityStageChangedEvent eventData)
		{
			SlotsComponent slotsComponent;
			if (eventData.Entity.TryGetComponent(out slotsComponent))
			{
				foreach (var slotKVP in slotsComponent.Slots)
				{
					foreach (var itemData in slotKVP.Value.Items)
					{
						mMetaSystems.EntitySystem.MoveToStageOfEntity(itemData, eventData.Entity);
					}
				}
			}
		}

	    /// <summary>
	    /// After loading, recomputes the extra slot size for every stored item that is an equipped
	    /// space-granting item, so enlarged slots match the loaded item-slot-count values.
	    /// SetAdditionalSlotSize is called directly, so no InventorySizeChangedEvent is published
	    /// here.
	    /// </summary>
	    public void On(EntitySystemLoadedEvent eventData)
	    {
		    var componentPairsEnumerable = mMetaSystems.EntitySystem.GetEntitiesAndComponent<SlotsComponent>();

		    foreach (var componentPair in componentPairsEnumerable)
		    {
			    var slotsComponent = componentPair.Value;

			    foreach (var slotKVP in slotsComponent.Slots)
			    {
				    var slot = slotKVP.Value;

				    foreach (var itemData in slot.Items)
				    {
					    SlotSizePreview itemSlotSizePreview = GetItemSlotSizePreview(itemData, slot);
					    if (itemSlotSizePreview != null)
					    {
						    // Here the target slot is looked up by dictionary key, while
						    // SlotSizeExpansion looks it up by Slot.Id through GetSlot.
						    slotsComponent.Slots[itemSlotSizePreview.TargetSlotId].SetAdditionalSlotSize(itemData, itemSlotSizePreview.AdditionalSize);
					    }					    
				    }
			    }
		    }
	    }

	    /// <summary>
	    /// Must run before any spawning, destroying or stage change to the environment entity,
	    /// because those calls use the references stored here.
	    /// </summary>
	    public void On(GameworldInstanceCreatedEvent eventData)
	    {
		    mGameworldInstance = eventData.GameworldInstance;
		    mEntityService = eventData.GameworldInstance.EntityService;
	    }

        [IgnoreForCoverage]
		public Entity CreateAndAddItem(int itemId, Entity entity, int quantity = 1)
        {
            // The template comes from the entity factory; the overload that takes a template does
            // the creating, spawning and placing.
            var template = mEntityFactory.GetEntityTemplate(itemId);

            return CreateAndAddItem(template, entity, quantity);
        }

        public bool TryAdd(Entity item, Entity entity, bool publishEvent = true, bool expandSlotSize = true)
        {
            SlotsComponent slotsComponent;
            // Returns false when either entity is null or the holder has no slots.
            if (entity == null || item == null || !entity.TryGetComponent(out slotsComponent))
                return false;

			// add item to slot in order of slot priority

			var orderedSlots = GetSlotsOrderedByPriority(item, slotsComponent);

			// Stops at the first slot that accepts the item, so a slot with a higher priority wins
			// whenever it has room.
			foreach (var s in orderedSlots)
			{
				if (!slotsComponent.Slots.ContainsKey(s.Key))
					continue;

				if (TryAdd(item, entity, slotsComponent.Slots[s.Key], publishEvent, expandSlotSize))
					return true;
			}

            return false;
        }

	    /// <summary>
	    /// Returns slot keys paired with priorities. The holder's slots named in the item's
	    /// ValidSlotsComponent come first, highest value first. Every other slot of the holder
	    /// follows with priority 0, in dictionary order. Example: valid {A:1, B:5, X:9} on a holder
	    /// with A, B and C gives B(5), A(1), C(0); X is dropped because the holder lacks it.
	    /// Without a ValidSlotsComponent, every slot is returned with priority 0.
	    /// </summary>
	    public List<KeyValuePair<int, int>> GetSlotsOrderedByPriority(Entity item, SlotsComponent slotsComponent)
	    {
		    List <KeyValuePair<int, int>> orderedSlots = new List<KeyValuePair<int, int>>();

		    ValidSlotsComponent validSlotsComponent;
		    if (item.TryGetComponent(out validSlotsComponent))
		    {
			    // OrderByDescending is stable, so valid slots with equal priority keep the order
			    // of the item's component.
			    var validSlots = validSlotsComponent.Slots.Where(s => slotsComponent.Slots.ContainsKey(s.Key));
			    orderedSlots.AddRange(validSlots.OrderByDescending(s => s.Value).ToList());
		    }
		    
			// add all the other slots
		    var otherSlots = slotsComponent.Slots.Where(s => orderedSlots.Exists(v => v.Key == s.Key) == false);
			orderedSlots.AddRange(otherSlots.Select(pair => new KeyValuePair<int, int>(pair.Key, 0)));

		    return orderedSlots;
	    }

        /// <summary>
        /// add item to given slot if there is space, otherwise return false
        /// the space the item needs is retrieved from the item's mask
        /// </summary>
        public bool TryAdd(Entity item, Entity entity, Slot slot, bool publishEvent = true, bool expandSlotSize = true)
        {
            // An index of -1 means the slot condition is checked without a specific cell.
            // ValidateSlot also rejects an item already placed in this slot. The item needs an
            // ItemInfoComponent, whose mask drives a first-fit search from cell 0.
            if (entity == null || ValidateSlot(item, slot, -1) == false)
                return false;
            
            ItemInfoComponent itemInfoComponent = item.GetComponent<ItemInfoComponent>();

			var slotIndices = GetFreeSlotIndices(slot, itemInfoComponent.ItemMask);

	        return AddItem(item, entity, slot, slotIndices, publishEvent, expandSlotSize);
        }

		/// <summary>
		/// Same as the slot overload, but the fit is searched around slotIndex, moving the anchor
		/// leftwards when the item overhangs, as the indexed GetFreeSlotIndices does.
		/// </summary>
		public bool TryAdd(Entity item, Entity entity, Slot slot, int slotIndex, bool publishEvent = true, bool expandSlotSize = true)
		{
			if (entity == null || ValidateSlot(item, slot, slotIndex) == false)
				return false;

			ItemInfoComponent itemInfoComponent = item.GetComponent<ItemInfoComponent>();

			var slotIndices = GetFreeSlotIndices(slot, itemInfoComponent.ItemMask, slotIndex);

			return AddItem(item, entity, slot, slotIndices, publishEvent, expandSlotSize);
		}

        /// <summary>
        /// Finds the source slot holding the item, then offers the item to the target's slots in
        /// priority order through MoveItemFromSlotToSlot. Direct indexing is possible because the
        /// ordered list is built from the target's own slots.
        /// </summary>
        public bool MoveItemFromEntityToEntity(Entity item, Entity from, Entity to)
        {
            SlotsComponent slotsComponent;
            if (to.TryGetComponent(out slotsComponent) == false)
                return false;

			//find the slot the item is coming from
	        var fromSlot = FindSlotOfItem(from, item);

			var orderedSlots = GetSlotsOrderedByPriority(item, slotsComponent);

			foreach (var s in orderedSlots)
			{
				if (MoveItemFromSlotToSlot(item, from, fromSlot, to, slotsComponent.Slots[s.Key]))
					return true;
			}

            return false;
        }

        /// <summary>
        /// Order: copy the target slot's cell map, release any extra size the item grants on the
        /// source holder, try a first-fit add, then repack the target slot and try again. The item
        /// leaves the source slot only after an add succeeds. If both adds fail, the source extra
        /// size is granted again and the target cell map is restored from the copy, which undoes
        /// ReorderInventory.
        /// </summary>
        public bool MoveItemFromSlotToSlot(Entity item, Entity from, Slot fromSlot, Entity to, Slot toSlot)
        {
            SlotsComponent slotsComponent;
            if (to.TryGetComponent(out slotsComponent) == false)
                return false;
	        
	        //keep state of source in case the move must be undone
	        Dictionary<int, Entity> toFormerInventorySource = new Dictionary<int, Entity>(toSlot.Inventory);

	        // SlotSizeReduction returns true when the item enlarges nothing, so only a worn
	        // container whose removal would strand items can stop the move here.
	        if (!SlotSizeReduction(from, item, fromSlot))
	        {
				//slot size reduction failed, get out early
		        return false;
	        }

            if (TryAdd(item, to, toSlot, true, true))
            {
                // fullStack is true, so a stack leaves the source slot whole instead of losing one
                // unit.
                RemoveItemFromSlot(item, from, fromSlot, true);
                return true;
            }
            
	        //try to fit the item in by reordering the inventory
	        ReorderInventory(to, toSlot);

            if (TryAdd(item, to, toSlot, true, true))
            {
                RemoveItemFromSlot(item, from, fromSlot, true);
                return true;
            }

			//move failed, revert slot size change
	        SlotSizeExpansion(from, item, fromSlot);

			//revert reordering
	        toSlot.Inventory = toFormerInventorySource;

			return false;
        }

		/// <summary>
		/// Like the overload above, but aims the add at a given cell index.
		/// </summary>
		public bool MoveItemFromSlotToSlot(Entity item, Entity from, Slot fromSlot, Entity to, Slot toSlot, int index)
		{
			SlotsComponent slotsComponent;
			if (to.TryGetComponent(out slotsComponent) == false)
				return false;

			//item moved within the same entity
			if (fromSlot == toSlot)
			{
				// Removal publishes the removed events and drops the owner component; the re-add
				// publishes the added events and sets the owner again.
				RemoveItemFromSlot(item, from, fromSlot, true);
				if (TryAdd(item, to, toSlot, index, true, true))
				{					
					return true;
				}

				//item could not be moved by index, try normal add after
				TryAdd(item, to, toSlot, true, true);
				return true;
			}

			//keep state of source in case the move must be undone
			Dictionary<int, Entity> toFormerInventorySource = new Dictionary<int, Entity>(toSlot.Inventory);

			if (!SlotSizeReduction(from, item, fromSlot))
			{
				//slot size reduction failed, get out early
				return false;
			}

			if (TryAdd(item, to, toSlot, index, true, true))
			{
				RemoveItemFromSlot(item, from, fromSlot, true);
				return true;
			}

			//try to fit the item in by reordering the inventory
			ReorderInventory(to, toSlot);

			// After repacking, the retry is first-fit and no longer aims at index.
			if (TryAdd(item, to, toSlot, true, true))
			{
				RemoveItemFromSlot(item, from, fromSlot, true);
				return true;
			}

			//move failed, revert slot size change
			SlotSizeExpansion(from, item, fromSlot);

			//revert reordering
			toSlot.Inventory = toFormerInventorySource;

			return false;
		}

        /// <summary>
        /// Swaps sourceItem, at sourceSlotIndex of sourceSlot, with targetItem, at targetSlotIndex
        /// of targetSlot, across two entities. When the item sizes differ, a one-cell neighbour of
        /// the smaller item is carried across as well to fill the gap. Every step is attempted in
        /// turn, and any failure runs a rollback that puts items back and restores the cell maps of
        /// every slot on both entities.
        /// </summary>
        public bool TrySwapItems(Entity sourceItem, Entity targetItem, Entity sourceEntity, Entity targetEntity, Slot sourceSlot, Slot targetSlot, int sourceSlotIndex, int targetSlotIndex)
        {
	        // Each context pairs the incoming item with the slot and index it would occupy, so
	        // both conditions are checked before anything changes.
	        var targetSlotContext = new ItemSlotContext { Item = sourceItem, Slot = targetSlot, Index = targetSlotIndex };
			var sourceSlotContext = new ItemSlotContext { Item = targetItem, Slot = sourceSlot, Index = sourceSlotIndex };

			// swapping in the same slot would always succeed, but produce no change
			if (sourceSlot == targetSlot)
				return true;
	        
			// check if items can actually be put in the target slot
	        if (targetSlot.Condition != null && !targetSlot.Condition.IsFulfilledBy(targetSlotContext))
				return false;
	        if (sourceSlot.Condition != null && !sourceSlot.Condition.IsFulfilledBy(sourceSlotContext))
				return false;

			// setup rollback structures in case the swap fails
			Dictionary<Slot, Dictionary<int, Entity>> sourceInventories = new Dictionary<Slot, Dictionary<int, Entity>>();
	        foreach (KeyValuePair<int, Slot> slotPair in sourceEntity.GetComponent<SlotsComponent>().Slots)
	        {
		        sourceInventories.Add(slotPair.Value, new Dictionary<int, Entity>(slotPair.Value.Inventory));
	        }

	        Dictionary<Slot, Dictionary<int, Entity>> targetInventories = new Dictionary<Slot, Dictionary<int, Entity>>();
	        foreach (KeyValuePair<int, Slot> slotPair in targetEntity.GetComponent<SlotsComponent>().Slots)
	        {
		        targetInventories.Add(slotPair.Value, new Dictionary<int, Entity>(slotPair.Value.Inventory));
	        }

			// remove items to make later operations simpler
			if (!RemoveItemFromSlot(sourceItem, sourceEntity, sourceSlot))
				return false;

			// When the target item cannot be removed, the source item is put back at its index or
			// anywhere, without expanding slot size, and the source cell map is then reset from
			// the snapshot.
			if (!RemoveItemFromSlot(targetItem, targetEntity, targetSlot))
			{
				if (!TryAdd(sourceItem, sourceEntity, sourceSlot, sourceSlotIndex, true, false))
					TryAdd(sourceItem, sourceEntity, sourceSlot, true, false);
				sourceSlot.Inventory = sourceInventories[sourceSlot];
				return false;
			}

			// Sizes count true mask cells; a null item counts as 1.
			int sourceItemSize = GetItemSize(sourceItem);
			int targetItemSize = GetItemSize(targetItem);

			// if the items do not have the same size backfilling must be handled
			Entity itemToBackfill = null;
			int targetSlotIndexBackfill = targetSlotIndex + 1;
	        Slot backfillSlot = targetSlot;
	        Entity backfillSlotEntity = sourceEntity;

	        Slot backfillSourceSlot = sourceSlot;
	        int     backFillSourceSlotIndex = sourceSlotIndex;
	        bool preferNextItemSize = false;

			if (sourceItemSize != targetItemSize)
			{
				// A one-cell target item reverses the roles: the neighbour is taken from
				// targetSlot beside targetSlotIndex and placed in sourceSlot at sourceSlotIndex +
				// 1. Any other size mismatch keeps the defaults.
				if (targetItemSize == 1)
				{
					// target item is smaller => backfill the target slot
					backfillSlotEntity = targetEntity;
					backfillSourceSlot = targetSlot;
					backFillSourceSlotIndex = targetSlotIndex;
					targetSlotIndexBackfill = sourceSlotIndex + 1;
					backfillSlot = sourceSlot;
				}
				// smaller item might need backfilling of the source slot to make the swap possible

				// first choice item is next to the smaller item
				int secondSlotTargetIndex = backFillSourceSlotIndex + 1;
				// second invalid choice is one slot to the left
				int firstSlotTargetIndex = backFillSourceSlotIndex - 1;

				// if next slot is valid try that first
				if (IsSameRow(backfillSourceSlot, backFillSourceSlotIndex, secondSlotTargetIndex) && 
					IsItemEmptyOrSingleSize(backfillSourceSlot, secondSlotTargetIndex, out itemToBackfill))
				{
					RemoveItemFromSlot(itemToBackfill, backfillSlotEntity, backfillSourceSlot);
					preferNextItemSize = true;
				}
				else
				{
					// as a fallback try the item to the left
					if (IsSameRow(backfillSourceSlot, backFillSourceSlotIndex, firstSlotTargetIndex) &&
						IsItemEmptyOrSingleSize(backfillSourceSlot, firstSlotTargetIndex, out itemToBackfill))
					{
						RemoveItemFromSlot(itemToBackfill, backfillSlotEntity, backfillSourceSlot);
					}
				}
			}

			// first try to target the item directly, as this will cause an automatic inventory sort
			bool sourceItemAdded = TryAdd(sourceItem, targetEntity, targetSlot, targetSlotIndex, true, true);
			bool targetItemAdded = TryAdd(targetItem, sourceEntity, sourceSlot, sourceSlotIndex, true, true);
			// The neighbour always goes to the entity opposite the one it came from.
			Entity backfillTargetEntity = backfillSlotEntity == sourceEntity ? targetEntity : sourceEntity;
			// A null neighbour fails TryAdd but counts as added, so swaps of equal-size items, or
			// with an empty neighbour cell, need no backfill.
			bool backfillAdded = TryAdd(itemToBackfill, backfillTargetEntity, backfillSlot, targetSlotIndexBackfill, true, true) || itemToBackfill == null;

			bool sourceReduced = false;
			bool targetReduced = false;
			bool backfillReduced = false;

			if (targetItemAdded & sourceItemAdded & backfillAdded)
			{
				// Releases the extra size that the moved items granted their former holders. Each
				// call returns true when nothing needs shrinking. A false from any of the three
				// sends the swap into the rollback below.
				targetReduced = SlotSizeReduction(targetEntity, targetItem, targetSlot);
				sourceReduced = SlotSizeReduction(sourceEntity, sourceItem, sourceSlot);
				backfillReduced = SlotSizeReduction(backfillSlotEntity, itemToBackfill, backfillSlot);

				if (sourceReduced & targetReduced & backfillReduced)
				{
					return true;
				}
			}

			// swap failed, revert it and restore the former inventories
			if (targetItemSize != 1)
			{
				targetSlotIndexBackfill = preferNextItemSize ? sourceSlotIndex + 1 : sourceSlotIndex - 1;
			}
			else
			{
				targetSlotIndexBackfill = preferNextItemSize ? targetSlotIndex + 1 : targetSlotIndex - 1;
			}

			// Items are pulled back from where the swap placed them and re-added at their origin.
			// Slot expansion on re-add is requested only where the earlier reduction actually
			// released size.
			RemoveItemFromSlot(targetItem, sourceEntity, sourceSlot);
			RemoveItemFromSlot(sourceItem, targetEntity, targetSlot);
			TryAdd(targetItem, targetEntity, targetSlot, targetSlotIndex, true, targetReduced);
			TryAdd(sourceItem, sourceEntity, sourceSlot, sourceSlotIndex, true, sourceReduced);
			TryAdd(itemToBackfill, 
				backfillSlotEntity,
				backfillSourceSlot, 
				targetSlotIndexBackfill, 
				true, backfillReduced);

			// Releases the extra size that the items granted their temporary holders when they
			// were added there.
			if (targetItemAdded)
				SlotSizeReduction(sourceEntity, targetItem, sourceSlot);
			if (sourceItemAdded)
				SlotSizeReduction(targetEntity, sourceItem, targetSlot);
			if (backfillAdded)
				SlotSizeReduction(backfillSlotEntity, itemToBackfill, backfillSourceSlot);

			// Finally every cell map of both entities is reset from the snapshots, so positions
			// match the state before the call even if the re-adds landed elsewhere.
			foreach (KeyValuePair<Slot, Dictionary<int, Entity>> pair in sourceInventories)
			{
				pair.Key.Inventory = pair.Value;
			}

			foreach (KeyValuePair<Slot, Dictionary<int, Entity>> pair in targetInventories)
			{
				pair.Key.Inventory = pair.Value;
			}
			
			return false;
		}

		/// <summary>
		/// Integer division by the grid width. Example with width 4: indices 7 and 8 give rows 1
		/// and 2. C# truncates toward zero, so -1 counts as row 0; IsItemEmptyOrSingleSize rejects
		/// negative indices separately.
		/// </summary>
		private bool IsSameRow(Slot slot, int indexA, int indexB)
		{
			int rowB = indexB / slot.InventoryWidth;
			int rowA = indexA / slot.InventoryWidth;

			return rowA == rowB;
		}

		/// <summary>
		/// A true result with item left null means the neighbour cell is empty and there is nothing
		/// to move.
		/// </summary>
		private bool IsItemEmptyOrSingleSize(Slot slot, int newSlotIndex, out Entity item)
		{
			item = null;

			if (newSlotIndex < 0 || newSlotIndex >= slot.GetSize())
				return false;

			return !slot.Inventory.TryGetValue(newSlotIndex, out item) || GetItemSize(item) == 1;
		}

		/// <summary>
		/// Compares cell counts only, ignoring shape and fragmentation. Two free cells in different
		/// rows still count as a fit for a two-cell item.
		/// </summary>
		public bool DoesItemFitInInventory(Slot slot, Entity item)
        {
            int spaceNeeded = GetItemSize(item);
            int freeSlots = GetNumberOfFreeSlots(slot);

            return spaceNeeded <= freeSlots;
        }

        /// <summary>
        /// The size is the number of true cells in the item's mask. A null item, or one without an
        /// ItemInfoComponent, counts as 1.
        /// </summary>
        public int GetItemSize(Entity item)
        {
			if (item == null)
				return 1;

            ItemInfoComponent itemInfoComponent = item.GetComponent<ItemInfoComponent>();
            if (itemInfoComponent == null)
                return 1;

            return itemInfoComponent.ItemMask.Mask.Count(s => s);
        }

	    /// <summary>
	    /// The template variant returns 1 when the template has no ItemInfoComponent and 0 when no
	    /// template with that id exists.
	    /// </summary>
	    public int GetItemSize(int itemId)
	    {
		    EntityTemplate template;
		    if (mStaticData.GameData.EntityDefinitions.TryGetTemplate(itemId, out template))
		    {
			    var itemInfoComponent = (ItemInfoComponent) template.Components.FirstOrDefault(c => c is ItemInfoComponent);
			    if (itemInfoComponent == null)
				    return 1;

			    return itemInfoComponent.ItemMask.Mask.Count(s => s);
		    }

		    return 0;
	    }

	    /// <summary>
	    /// Returns 0 once the item-count cap is reached. Otherwise it is GetSize minus the summed
	    /// item sizes, clamped at 0 because a shrunken slot can hold more than its size. Example:
	    /// size 12 with items of 2 and 3 cells gives 7.
	    /// </summary>
	    public int GetNumberOfFreeSlots(Slot slot)
        {
            if (!AllowsAnyMoreItems(slot))
                return 0;

            int totalSlots = slot.GetSize();
            int usedSlots = slot.Items.Sum(GetItemSize);
            int freeSlots = totalSlots - usedSlots;

            return freeSlots >= 0 ? freeSlots : 0;
        }

        /// <summary>
        /// A negative cap means unlimited. Items are counted regardless of their size, so a cap of
        /// 3 stops a fourth item even when cells are free.
        /// </summary>
        public bool AllowsAnyMoreItems(Slot slot)
        {
            if (slot.NumberOfMaxAllowedItems < 0)
                return true;

            return slot.Items.Count(p => p != null) < slot.NumberOfMaxAllowedItems;
        }

        /// <summary>
        /// A stack loses amount units and is destroyed only when it reaches 0 or below; the default
        /// amount of 0 leaves a positive stack as it is. A non-stack item is destroyed outright.
        /// The method returns false both when the entity could not be destroyed and when the stack
        /// was only reduced.
        /// </summary>
        public bool DestroyItemFromEntity(Entity item, Entity fromEntity, int amount = 0)
        {
            if (fromEntity == null || item == null)
                return false;

            // if item is a stack, remove a stack, otherwise remove the entity

            if (item.HasStatusValue(AmountStatusValueId))
            {
                float newAmount = item.GetStatusValueOrDefault(AmountStatusValueId) - amount;	                
                if (newAmount <= 0)
                {
		            if (DestroyItemEntity(item, fromEntity)) 
						return true;
				}
                else
                {
					mMetaSystems.StatusValueSystem.SetModifiedValue(item, AmountStatusValueId, newAmount);
                }
            }
	        else
	        {
		        if (DestroyItemEntity(item, fromEntity)) 
					return true;
			}
            
            return false;
        }

        /// <summary>
        /// Only an equipped item that grants extra inventory space can be refused. It may be
        /// removed if the slot keyed by InventorySlotTemplateId keeps at least as many free cells
        /// as the item's slot-count value. Example: 5 free cells and a value of 3 is allowed; a
        /// value of 6 is refused. If that slot is absent, the free count stays 0. Returns false for
        /// null arguments or a holder without slots.
        /// </summary>
        public bool CanItemBeRemovedFromEntity(Entity item, Entity fromEntity)
        {
            if (item == null || fromEntity == null)
				return false;
            
            SlotsComponent slotsComponent;
            if (fromEntity.TryGetComponent(out slotsComponent))
            {
				//check if item is worn on player
				// wearables need to have enough space left to be removed

                var itemEquippedComponents = item.GetComponents<ItemEquippedComponent>();
                var itemEquippedArray = itemEquippedComponents as ItemEquippedComponent[] ?? itemEquippedComponents.ToArray();

                if (!itemEquippedArray.Any())
                    return true;
                

                if (itemEquippedArray.FirstOrDefault(p => p.Components.OfType<AdditionalInventorySpaceComponent>().Any()) == null)
                    return true;

                int freeSlots = 0;
                foreach (var kvp in slotsComponent.Slots)
                {
                    if (kvp.Key != InventorySlotTemplateId)
                        continue;

                    freeSlots = GetNumberOfFreeSlots(kvp.Value);
                    break;
                }

                StatusValueContainer statusValueContainer;
                if (!item.TryGetComponent(out statusValueContainer))
					return true;

                var statusValueItemSlotCount = statusValueContainer.GetById(ItemSlotCountStatusValueId);

                return freeSlots - statusValueItemSlotCount.Value >= 0;
            }
            return false;
        }

	    /// <summary>
	    /// removes the item from given entity and alters the current stage of stage entity (e.g. an item on the ground can move to an item pool or reappear with stage changes: worn => ground)
	    /// </summary>
	    public bool RemoveItemFromEntity(Entity item, Entity fromEntity, bool changeStage = true, bool fullStack = true)
	    {
		    if (item == null || fromEntity == null)
				return false;

		    SlotsComponent slotsComponent;
		    if (fromEntity.TryGetComponent(out slotsComponent))
		    {
			    foreach (var s in slotsComponent.Slots)
			    {
				    if (!SlotSizeReduction(fromEntity, item, s.Value))
					    continue;

				    if (RemoveItemFromSlot(item, fromEntity, s.Value, fullStack))
				    {
						if (changeStage)
					    {
							mMetaSystems.EntitySystem.MoveToStageOfEntity(item, mGameworldInstance.EnvironmentEntity);
						}  

					    return true;
				    }
			    }
		    }

		    return false;
	    }

		/// <summary>
		/// A non-stack item counts as an amount of 1, which drops to 0 and is removed. With
		/// fullStack false, a stack of 5 is set to 4, stays in place, publishes no events, and true
		/// is returned without checking that the item is in this slot. A stack of 1 is removed.
		/// Removal clears every cell the item covers and drops only the owner component that points
		/// at fromEntity. Returns false when the item is not in Items.
		/// </summary>
		public bool RemoveItemFromSlot(Entity item, Entity fromEntity, Slot slot, bool fullStack = true)
        {
            if (item == null)
				return false;

            bool hasNumberStack = item.HasStatusValue(AmountStatusValueId);
            float amountInStack = 1f;
            if (hasNumberStack)
                amountInStack = item.GetStatusValueOrDefault(AmountStatusValueId);

            amountInStack--;

			if (amountInStack < 1f | fullStack)
			{
				if (slot.Items.Remove(item))
				{
					slot.Inventory.RemoveAll(m => m.Value == item);
					item.RemoveComponent(item.GetComponents<OwnerComponent>().FirstOrDefault(p => p.Owner == fromEntity));

					Publish(new InventoryChangedEvent { Entity = fromEntity, Slot = slot, Item = item });
					Publish(new InventoryItemRemovedEvent() { Entity = fromEntity, Slot = slot, Item = item });

					return true;
				}
			}
			else
			{
				mMetaSystems.StatusValueSystem.SetModifiedValue(item, AmountStatusValueId, amountInStack);
				return true;
			}

			return false;
		}

		/// <summary>
		/// Returns the first match in slot dictionary order, or null when there are no slots.
		/// </summary>
		public Entity GetItemById(int id, SlotsComponent slotsComponent)
        {
            if (slotsComponent == null || slotsComponent.Slots == null || slotsComponent.Slots.Count == 0)
                return null;

            return GetItemsById(id, slotsComponent).FirstOrDefault();
        }

        /// <summary>
        /// Items are matched by their TemplateReferenceComponent reference. The query is lazy, so
        /// it reflects slot contents when it is enumerated, not when this method is called.
        /// </summary>
        public IEnumerable<Entity> GetItemsById(int id, SlotsComponent slotsComponent)
        {
            if (slotsComponent == null || slotsComponent.Slots == null || slotsComponent.Slots.Count == 0)
                return sEmptyItemList;

            return slotsComponent.Slots.SelectMany(s => s.Value.Items.FindAll(p => p.GetComponent<TemplateReferenceComponent>().Reference == id));
        }

        /// <summary>
        /// Ownership is read from the item's OwnerComponent, which AddItem sets when an add
        /// publishes its events.
        /// </summary>
        public bool OwnsItem(Entity entity, Entity item)
        {
            return GetOwner(item) == entity;
        }

        /// <summary>
        /// A multi-cell item is returned for any cell it covers, because AddItem writes it into
        /// every covered cell. Null when the slot id is missing or the cell is empty; the default
        /// pair from FirstOrDefault has a null Value.
        /// </summary>
        public Entity GetItem(Entity target, int targetSlotId, int targetSlotIndex)
        {
            SlotsComponent slotsComponent;
            if (target.TryGetComponent(out slotsComponent))
            {
                var slot = slotsComponent.Slots.FirstOrDefault(p => p.Key == targetSlotId);
                if (slot.Value != null)
                {
                    Entity item;
                    slot.Value.Inventory.TryGetValue(targetSlotIndex, out item);

                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// Counts item entities, not stack amounts, so a stack of 20 counts as 1.
        /// </summary>
        public int GetItemCount(int id, SlotsComponent slotsComponent)
        {
            return slotsComponent.Slots.SelectMany(s => s.Value.Items.FindAll(p => p.GetComponent<TemplateReferenceComponent>().Reference == id)).Count();
        }

        /// <summary>
        /// Counts stored items whose InventorySkillComponent lists the skill, then adds one if the
        /// currently selected item has it among its skills.
        /// </summary>
        public int GetItemCountWithSkill(int skillID, Entity entity)
        {
            SlotsComponent slotsComponent;
            int itemCount = 0;

            if (entity.TryGetComponent(out slotsComponent))
            {
                foreach (var slot in slotsComponent.Slots)
                {
                    foreach (var item in slot.Value.Items)
                    {
                        InventorySkillComponent inventorySkillComponent;
                        if (item.TryGetComponent(out inventorySkillComponent) == false)
                            continue;
                        if (inventorySkillComponent.Skills.Contains(skillID))
                            ++itemCount;
                    }
                }
            }

            if (CurrentSelectedItemHasSkill(entity, skillID))
                ++itemCount;

            return itemCount;
        }


        /// <summary>
        /// Returns 0 when there is no selected item or the item has no SelectedItemSkillComponent.
        /// </summary>
        public int GetCurrentSelectedItemDefaultSkill(Entity entity)
        {
            CurrentSelectedItemComponent currentSelectedItemComponent;
            if (entity.TryGetComponent(out currentSelectedItemComponent) && currentSelectedItemComponent.Entity != null)
            {
                return GetItemDefaultSkill(currentSelectedItemComponent.Entity);
            }

            return 0;
        }

        public int GetItemDefaultSkill(Entity item)
        {
            if (item == null)
                return 0;

            SelectedItemSkillComponent selectedItemSkillComponent;
            if (item.TryGetComponent(out selectedItemSkillComponent))
            {
                return selectedItemSkillComponent.DefaultSkill;
            }
            return 0;
        }

        public bool CurrentSelectedItemHasSkill(Entity entity, int skillId)
        {
            CurrentSelectedItemComponent itemComponent;
            SelectedItemSkillComponent skillComponent;
            if (entity.TryGetComponent(out itemComponent) && itemComponent.Entity != null && itemComponent.Entity.TryGetComponent(out skillComponent) && skillComponent.Skills.Contains(skillId))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// The ToList snapshot is needed because DestroyItemFromEntity removes items from the Items
        /// lists while this loop runs. The default amount of 0 makes any stack at 0 or below meet
        /// its destroy condition.
        /// </summary>
        public void RemoveEmptyItemStacks(Entity entity)
        {
            SlotsComponent slotsComponent;
            if (entity.TryGetComponent(out slotsComponent))
            {
                var itemsWithAmontComponent = slotsComponent.Slots
                    .SelectMany(s => s.Value.Items
                    .Where(i => i.HasStatusValue(AmountStatusValueId))).ToList();

                foreach (var item in itemsWithAmontComponent)
                {
                    if (item.GetStatusValueOrDefault(AmountStatusValueId) <= 0f)
                    {
                        DestroyItemFromEntity(item, entity);
                    }
                }
            }
        }

        /// <summary>
        /// Moves up to amount units from itemStack into same-template stacks on the target, fullest
        /// first. When there are none, or all are full, a new stack is created at 0 and filled.
        /// Example: target stacks at 8/10 and 5/10 with 10 to move: the first takes 2, the second
        /// takes 5, and the remaining 3 go to a new stack on the next pass. Returns whether
        /// anything moved.
        /// </summary>
        public bool MoveItemStack(Entity itemStack, int amount, Entity sourceEntity, Entity targetEntity)
        {
            if (!itemStack.HasStatusValue(AmountStatusValueId))
                return false;

            SlotsComponent slotsComponent;
            if (targetEntity.TryGetComponent(out slotsComponent))
            {
                var templateReferenceComponent = itemStack.GetComponent<TemplateReferenceComponent>();
                var itemStackStatusValueContainer = itemStack.GetComponent<StatusValueContainer>();
                StatusValue stackAmount = itemStackStatusValueContainer.GetById(AmountStatusValueId);

                // The amount moved is the smaller of the request and what the stack holds.
                float amountLeft = stackAmount.Value > amount ? amount : stackAmount.Value;

                bool stackChanged = false;

                while (amountLeft > 0f)
                {
                    var mergableStacks = (targetEntity.GetAmmoStacks(templateReferenceComponent.Reference)).Where(i => i != itemStack).OrderByDescending(i => i.GetStatusValueOrDefault(AmountStatusValueId)).ToList();
                    if (mergableStacks.Count == 0 || mergableStacks.All(stack => stack.GetComponent<StatusValueContainer>().GetById(AmountStatusValueId).IsAtMaximum))
                    {
                        Entity stack = CreateAndAddItem(templateReferenceComponent.Reference, targetEntity, 1);
                        // If no new stack can be placed, the loop ends with units left in the
                        // source.
                        if (stack == null)
                            break;

                        // CreateAndAddItem set the new stack to 1; resetting it to 0 makes it hold
                        // only the units moved into it.
                        mMetaSystems.StatusValueSystem.SetModifiedValue(stack, AmountStatusValueId, 0f);
                        mergableStacks.Add(stack);
                    }

                    foreach (var mergableStack in mergableStacks)
                    {
                        if (amountLeft <= 0f)
                            break;

                        StatusValue mergableAmount = mergableStack.GetComponent<StatusValueContainer>().GetById(AmountStatusValueId);

                        float spaceInMerable = mergableAmount.MaxValue - mergableAmount.Value;

                        if (amountLeft >= spaceInMerable)
                        {
                            mMetaSystems.StatusValueSystem.ApplyDelta(mergableStack, AmountStatusValueId, spaceInMerable);
                            mMetaSystems.StatusValueSystem.ApplyDelta(itemStack, AmountStatusValueId, -spaceInMerable);

                            amountLeft -= spaceInMerable;
                        }
                        else
                        {
                            mMetaSystems.StatusValueSystem.ApplyDelta(mergableStack, AmountStatusValueId, amountLeft);
                            mMetaSystems.StatusValueSystem.ApplyDelta(itemStack, AmountStatusValueId, -amountLeft);

                            // no time to stack all items, leave now
                            amountLeft = 0f;
                        }


                        stackChanged = true;

                        // Every stack that received units is reported; the source stack is
                        // reported once after the loop.
                        Slot stackSlot = FindSlotOfItem(targetEntity, mergableStack);
                        Publish(new InventoryChangedEvent { Entity = targetEntity, Item = mergableStack, Slot = stackSlot });
                    }
                }

                Slot sourceSlot = FindSlotOfItem(sourceEntity, itemStack);
                Publish(new InventoryChangedEvent { Entity = sourceEntity, Item = itemStack, Slot = sourceSlot });

                return stackChanged;
            }

            return false;
        }

        /// <summary>
        /// If the target cell holds a stack, same-template stacks are merged and movedAmount is the
        /// merged amount. If the cell is empty, the whole stack entity is placed there and
        /// movedAmount is its full amount. False when the item is not a stack, the target has no
        /// slots, or the merge or add fails.
        /// </summary>
        public bool MoveItemStack(Entity itemStack, int amount, Entity sourceEntity, Entity targetEntity, Slot slot, int slotIndex, out float movedAmount)
	    {
            movedAmount = 0;
	        if (!itemStack.HasStatusValue(AmountStatusValueId))
		        return false;

			SlotsComponent slotsComponent;
			if (targetEntity.TryGetComponent(out slotsComponent))
			{
				Entity targetStack;
				if (slot.Inventory.TryGetValue(slotIndex, out targetStack))
				{
                    // merge stacks
				    if (!ItemsCanBeMerged(itemStack, targetStack))
				    {
                        return false;
				    }

	                if (!MergeItemStacks(itemStack, sourceEntity, targetStack, targetEntity, out movedAmount))
	                {
                        return false;
	                }
				}
				else	
				{
					// add new stack at position
					if (!TryAdd(itemStack, targetEntity, slot, slotIndex, true, true))
						return false;

                    var targetAmount = itemStack.GetStatusValueOrDefault(AmountStatusValueId, 0);

					movedAmount = targetAmount;
				}
			    Publish(new InventoryChangedEvent { Entity = targetEntity, Item = targetStack, Slot = slot });

                Slot sourceSlot = FindSlotOfItem(sourceEntity, itemStack);
                Publish(new InventoryChangedEvent { Entity = sourceEntity, Item = itemStack, Slot = sourceSlot });

                return true;
			}

			return false;
		}

        /// <summary>
        /// Fills the target stack from the source. Example: target at 7/10 and source at 5 moves 3
        /// and leaves 2; a source of 2 moves 2 and leaves 0, and the empty source is not destroyed
        /// here.
        /// </summary>
        public bool MergeItemStacks(Entity sourceStack, Entity sourceEntity, Entity targetStack, Entity targetEntity, out float movedAmount)
        {
            movedAmount = 0;
            if (!ItemsCanBeMerged(sourceStack, targetStack))
            {
                return false;
            }

            StatusValue targetStackAmount = targetStack.GetComponent<StatusValueContainer>().GetById(AmountStatusValueId);
            StatusValue sourceStackAmount = sourceStack.GetComponent<StatusValueContainer>().GetById(AmountStatusValueId);

            // active stack is at maximum already => cannot stack
            if (targetStackAmount.IsAtMaximum)            
                return false;

            // calculate free space of stack to fill
            float freeSpaceInStack = targetStackAmount.MaxValue - targetStackAmount.Value;

            // if the source holds at least the free space, fill the target stack up
            if (sourceStackAmount.Value >= freeSpaceInStack)
            {
                movedAmount = freeSpaceInStack;
                mMetaSystems.StatusValueSystem.ApplyDelta(targetStack, AmountStatusValueId, freeSpaceInStack);
                mMetaSystems.StatusValueSystem.ApplyDelta(sourceStack, AmountStatusValueId, -freeSpaceInStack);
            }
            else
            {
                movedAmount = sourceStackAmount.Value;
                mMetaSystems.StatusValueSystem.ApplyDelta(targetStack, AmountStatusValueId, sourceStackAmount.Value);
                mMetaSystems.StatusValueSystem.ApplyDelta(sourceStack, AmountStatusValueId, -sourceStackAmount.Value);
            }

            // stack changed, notify the usrs inventory
            Slot targetSlot = FindSlotOfItem(targetEntity, targetStack);
            Publish(new InventoryChangedEvent { Entity = targetEntity, Item = targetStack, Slot = targetSlot });

            Slot sourceSlot = FindSlotOfItem(sourceEntity, sourceStack);
            Publish(new InventoryChangedEvent { Entity = sourceEntity, Item = sourceStack, Slot = sourceSlot });

            return true;
        }

        /// <summary>
        /// Returns the first cell key found for the item, which for a multi-cell item is one of
        /// several; returns -1 when the item is absent or an argument is null.
        /// </summary>
        public int GetSlotIndex(Slot slot, Entity item)
        {
            if (slot != null && item != null && slot.Inventory.ContainsValue(item))
                return slot.Inventory.First(p => p.Value == item).Key;

            return -1;
        }

		/// <summary>
		/// Returns the first slot whose Items list contains the item, or null; the default pair
		/// from FirstOrDefault carries a null Value.
		/// </summary>
		public Slot FindSlotOfItem(Entity entity, Entity item)
        {
			if (entity == null || item == null)
				return null;

			SlotsComponent slotsComponent;
            if (entity.TryGetComponent(out slotsComponent))
            {
                return slotsComponent.Slots.FirstOrDefault(s => s.Value.Items.Contains(item)).Value;
            }
            return null;
        }

        /// <summary>
        /// An item that is not in the slot yields the default key 0; GetSlotIndex returns -1 in
        /// that case.
        /// </summary>
        public int FindSlotIndexOfItem(Entity entity, Slot slot)
        {
            if (slot == null || entity == null)
                return -1;

            return slot.Inventory.FirstOrDefault(x => x.Value == entity).Key;
        }

        /// <summary>
        /// Finds the slot's dictionary key by reference; returns 0 when the slot is not found or
        /// the entity has no slots.
        /// </summary>
        public int GetSlotType(Entity entity, Slot slot)
        {
            SlotsComponent slotsComponent;
            if (entity.TryGetComponent(out slotsComponent))
            {
                return slotsComponent.Slots.FirstOrDefault(s => s.Value == slot).Key;
            }
            return 0;
        }

        public bool IsStackableItem(Entity item)
        {
            StatusValueContainer statusValueContainer;
            if (!item.TryGetComponent(out statusValueContainer))
                return false;

            return statusValueContainer.DoesContain(AmountStatusValueId);
        }

        /// <summary>
        /// Returns the first item, in slot order, with the same template reference and room left,
        /// as judged by IsItemStackWithCapacity.
        /// </summary>
        public Entity FindMergableStack(Entity entity, Entity referenceItem)
        {
            TemplateReferenceComponent templateReferenceComponent;
            if (!referenceItem.TryGetComponent(out templateReferenceComponent))
                return null;

            var referencedId = templateReferenceComponent.Reference;

            SlotsComponent slotsComponent;
            if (entity.TryGetComponent(out slotsComponent))
            {
                foreach (var slot in slotsComponent.Slots)
                {
// ReSharper disable once LoopCanBeConvertedToQuery
					var mergableStack = slot.Value.Items.FirstOrDefault(item =>
					{
						TemplateReferenceComponent itemReferenceComponent;
						return item.TryGetComponent(out itemReferenceComponent) && IsItemStackWithCapacity(item) && itemReferenceComponent.Reference == referencedId;
					});

					if (mergableStack != null)
						return mergableStack;
				}
			}

            return null;
        }

        /// <summary>
        /// A stack qualifies only when it holds at least 1 and is below its maximum; an empty or
        /// full stack is skipped.
        /// </summary>
        public bool IsItemStackWithCapacity(Entity stack)
        {
            var stats = stack.GetComponent<StatusValueContainer>();
            if (stats == null)
                return false;

			StatusValue stat = null;
            stats.TryGet(AmountStatusValueId, out stat);

			if (stat == null || stat.Value < 1f || stat.IsAtMaximum)
				return false;

			return true;
        }

        /// <summary>
        /// Beyond mergeability, the source must hold more than 1 and the target must have room; a
        /// source of exactly 1 returns false.
        /// </summary>
        public bool ItemsCanBeStacked(Entity sourceStack, Entity targetStack)
        {
            if (!ItemsCanBeMerged(sourceStack, targetStack))
            {
                return false;
            }

            StatusValue targetStackAmount = targetStack.GetComponent<StatusValueContainer>().GetById(AmountStatusValueId);
            
            if (sourceStack.GetStatusValueOrDefault(AmountStatusValueId) <= 1f || targetStackAmount.IsAtMaximum)
                return false;

            return true;
        }

        #region private helper

        /// <summary>
        /// Both items must carry the amount status value and have the same template reference.
        /// Capacity is not checked here.
        /// </summary>
        private static bool ItemsCanBeMerged(Entity sourceStack, Entity targetStack)
        {
            if (!sourceStack.HasStatusValue(AmountStatusValueId) || !targetStack.HasStatusValue(AmountStatusValueId))
                return false;

            TemplateReferenceComponent sourceItemReferenceComponent;
            TemplateReferenceComponent targetItemReferenceComponent;
            if (!sourceStack.TryGetComponent(out sourceItemReferenceComponent) || !targetStack.TryGetComponent(out targetItemReferenceComponent))
                return false;

            // different template => not stackable		
            if (sourceItemReferenceComponent.Reference != targetItemReferenceComponent.Reference)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// The entity is destroyed only after it was found and removed from a slot, with a stage
        /// change to the environment.
        /// </summary>
        private bool DestroyItemEntity(Entity item, Entity fromEntity)
        {
            if (RemoveItemFromEntity(item, fromEntity, true, true))
            {
                mEntityService.DestroyEntity(item);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Creates and spawns the entity and sets its quantity before placing it. If no slot
        /// accepts it, the new entity is destroyed and null is returned, so callers never get back
        /// an item that is not in the inventory.
        /// </summary>
        public Entity CreateAndAddItem(IEntityTemplate item, Entity entity, int quantity = 1)
        {
            SlotsComponent slotsComponent;
            if (item == null || entity == null || !entity.TryGetComponent(out slotsComponent))
                return null;

            Entity itemEntity = mEntityFactory.CreateEntityFromTemplate(item);

	        SpawnItem(itemEntity);
			SetQuantity(itemEntity, quantity);

			if (TryAdd(itemEntity, entity, true, true))
                return itemEntity;

            mEntityService.DestroyEntity(itemEntity);

            return null;
        }

        public void SetQuantity(Entity itemEntity, int quantity)
        {
            // Negative quantities and non-stack items are ignored; 0 is applied.
            if (quantity < 0 || !itemEntity.HasStatusValue(AmountStatusValueId))
                return;

            mMetaSystems.StatusValueSystem.SetModifiedValue(itemEntity, AmountStatusValueId, quantity);
        }

        private void SpawnItem(Entity itemEntity)
        {
            // Spawning is skipped while no gameworld has been created. The call runs inside a
            // VisualizationUnitPublisher scope for the gameworld instance.
            if (mEntityService != null)
            {
                using (new VisualizationUnitPublisher(mGameworldInstance))
                {
                    mEntityService.SpawnInventoryItem(itemEntity);
                }
            }
        }
        
		/// <summary>
		/// The index goes into the condition's context; -1 stands for no specific cell.
		/// </summary>
		private static bool ValidateSlot(Entity item, Slot slot, int slotIndex)
		{
			if (slot == null || item == null)
				return false;

			var itemContext = new ItemSlotContext {Item = item, Slot = slot, Index = slotIndex};

			// unacceptable
			if ((slot.Condition != null && !slot.Condition.IsFulfilledBy(itemContext))
				|| slot.Inventory.ContainsValue(item)) // no duplicates
				return false;

			return true;
		}

        /// <summary>
        /// An empty index list returns false with nothing changed. The item joins Items once and is
        /// written into every covered cell. With publishEvent false, only cells and Items change:
        /// no size expansion, owner change or events. ReorderInventory relies on this.
        /// </summary>
        private bool AddItem(Entity item, Entity entity, Slot slot, List<int> indices, bool publishEvent, bool expandSlotSize)
        {
			if (indices.IsNotEmpty())
			{
				if (slot.Items.Contains(item) == false)
				{
					slot.Items.Add(item);
					mMetaSystems.EntitySystem.MoveToStageOfEntity(item, entity);
				}

			}
			else
			{
				return false;
			}

	        foreach (int i in indices)
	        {
				if (slot.Inventory.ContainsKey(i))
				{
					slot.Inventory[i] = item;
				}
				else
				{
					slot.Inventory.Add(i, item);
				}
			}	        

            //add ownership via component (OwnerComponent)
            if (publishEvent)
            {
                if (expandSlotSize)
                {
                    SlotSizeExpansion(entity, item, slot);
                }

                // Removes the first owner component that points at a different entity before
                // adding one for this holder.
                item.RemoveComponent(item.GetComponents<OwnerComponent>().FirstOrDefault(p => p.Owner != entity));
                item.AddComponent(new OwnerComponent { Owner = entity });

                Publish(new InventoryChangedEvent { Entity = entity, Slot = slot, Item = item });
                Publish(new InventoryItemAddedEvent() { Entity = entity, Slot = slot, Item = item });
            }

	        return true;
        }

        /// <summary>
        /// Clears only the cell map; Items keeps every item. Re-adding largest first without events
        /// passes ValidateSlot again because the cells are empty. An item that finds no place stays
        /// in Items without any cells.
        /// </summary>
        private void ReorderInventory(Entity entity, Slot slot)
        {
            // clear inventory
            slot.Inventory.Clear();

            // add all items again
            foreach (var item in slot.Items.OrderByDescending(p => GetItemSize(p)))
            {
                TryAdd(item, entity, slot, false, true);
            }
        }

        /// <summary>
        /// Fixed start items are created first, then each loot table is rolled. Both lists are
        /// cleared afterwards, so the component produces items only once.
        /// </summary>
        private void InitializeInventory(Entity entity, StartItemsComponent startItemsComponent)
        {
			foreach (StartItem startItem in startItemsComponent.StartItems)
	        {
                CreateAndAddItem(startItem.Id, entity, startItem.Amount);
            }

			foreach (int startLootTable in startItemsComponent.StartLootTables)
			{
				RollLootAndCreateItems(entity, startLootTable);
			}

			startItemsComponent.StartItems.Clear();
			startItemsComponent.StartLootTables.Clear();
        }

		/// <summary>
		/// An unknown table id yields an empty list.
		/// </summary>
		public List<EntityTemplate> RollLoot(int lootTableId)
		{
			LootTableParameters parameters = new LootTableParameters
			{
				RandomNumberGenerator = mRandomNumberGenerator,
				StaticData = mStaticData,
				GameworldInstance = mGameworldInstance
			};

			List<EntityTemplate> resolvedTemplates = new List<EntityTemplate>();
			IIdentifiableLootItem<EntityTemplate> templateData;
			if (mStaticData.GameData.LootTables.TryGet(lootTableId, out templateData))
			{
				resolvedTemplates = templateData.Resolve(parameters);
			}

			return resolvedTemplates;
		}

	    /// <summary>
	    /// Prefers the min-value status, then the amount status, else 1, truncated to int (2.7
	    /// becomes 2). A null template gives 0.
	    /// </summary>
	    public int GetQuantityFromEntityTemplate(IEntityTemplate template)
	    {
		    if (template == null)
			    return 0;

		    float quantity = 1f;
		    if (template.HasComponent<StatusValueContainer>())
			{
				StatusValueContainer container = template.GetComponent<StatusValueContainer>();
				StatusValue statusValue;
				if (container.TryGet(MinValueStatusValueId, out statusValue))
				{
					quantity = statusValue.Value;
				}
				else if (container.TryGet(AmountStatusValueId, out statusValue))
				{
					quantity = statusValue.Value;
				}
			}

		    return (int) quantity;
	    }

		/// <summary>
		/// Each rolled template is created with its own quantity. One that cannot be placed is
		/// destroyed inside CreateAndAddItem, and the remaining templates are still created.
		/// </summary>
		public void RollLootAndCreateItems(Entity entity, int lootTableId)
		{
			var templates = RollLoot(lootTableId);
			foreach (var template in templates)
			{
				int quantity = GetQuantityFromEntityTemplate(template);

				CreateAndAddItem(template, entity, quantity);
			}
		}

        /// <summary>
        /// First fit: tries every cell as the mask anchor, row by row from 0, and returns the first
        /// set of covered cells. Zero widths return an empty list before the division by width.
        /// </summary>
        private List<int> GetFreeSlotIndices(Slot slot, ItemMask itemMask)
	    {
			var slotIndices = new List<int>();

		    if (slot.InventoryWidth == 0 || itemMask.MaskWidth == 0)
			    return slotIndices;

			for (int i = 0; i < slot.GetSize(); ++i)
			{
			    var row = i / slot.InventoryWidth;

				// clear list
			    slotIndices.Clear();
				// fill list if mask fits this space
				slotIndices = VerifyItemMask(slot, itemMask, row, i);

				// return on acceptable space
			    if (slotIndices.IsNotEmpty())
				    return slotIndices;
			}
		    return new List<int>();
	    }

		/// <summary>
		/// Tries the anchor at slotIndex, then moves it one cell left per attempt, for up to
		/// Mask.Length attempts, failing once it passes 0. Example: width 4 and a 1x2 mask dropped
		/// at 7: anchor 7 would spill into index 8 on the next row, so anchor 6 is used and covers
		/// 6 and 7.
		/// </summary>
		private List<int> GetFreeSlotIndices(Slot slot, ItemMask itemMask, int slotIndex)
		{
			var slotIndices = new List<int>();

			if (slot.InventoryWidth == 0 || itemMask.MaskWidth == 0)
				return slotIndices;

			for (int j = 0; j < itemMask.Mask.Length; ++j)
			{
				if (slotIndex < 0)
				{
					// out of bounds fail
					return new List<int>();
				}

				var row = slotIndex / slot.InventoryWidth;
				// clear list
				slotIndices.Clear();
				// fill list if mask fits this space
				slotIndices = VerifyItemMask(slot, itemMask, row, slotIndex);

				// return on acceptable space
				if (slotIndices.IsNotEmpty())
					return slotIndices;

				slotIndex--;
			}

			return new List<int>();
		}

		/// <summary>
		/// The mask is stored row by row with MaskWidth columns. rowOffset here holds i %
		/// MaskWidth, the position within a mask row, and columnOffset holds i / MaskWidth, the
		/// mask row number. Each mask cell maps to slotIndex + rowOffset + columnOffset ×
		/// InventoryWidth.
		/// </summary>
		private List<int> VerifyItemMask(Slot slot, ItemMask itemMask, int row, int slotIndex)
		{
			var slotIndices = new List<int>();

			for (int i = 0; i < itemMask.Mask.Length; ++i)
			{
				var rowOffset = i % itemMask.MaskWidth;
				var columnOffset = i / itemMask.MaskWidth;
				var currentIndex = slotIndex + rowOffset + columnOffset * slot.InventoryWidth;
				var currentRow = currentIndex / slot.InventoryWidth;

				// item bigger than slot or overlapping an item
				if (currentIndex >= slot.GetSize() || (slot.Inventory.ContainsKey(currentIndex) && itemMask.Mask[i]) || currentRow - row != columnOffset)
					return new List<int>();

				if (itemMask.Mask[i])
				{
					slotIndices.Add(currentIndex);
				}
			}

			return slotIndices;
		}

		/// <summary>
		/// Only grows: a size equal to or below the current extra size for this item is ignored,
		/// and the event is published only on a change.
		/// </summary>
		public void ExpandSlotSize(Entity entity, Slot modifiedSlot, Entity item, int newSize)
		{
			if (modifiedSlot.GetAdditionalSlotSize(item) < newSize)
			{
				modifiedSlot.SetAdditionalSlotSize(item, newSize);

				Publish(new InventorySizeChangedEvent()
				{
					Entity = entity,
					Slot = modifiedSlot
				});
			}
		}

        /// <summary>
        /// Only a positive extra size is applied, to the slot with the preview's target id on the
        /// same entity.
        /// </summary>
        private void SlotSizeExpansion(Entity entity, Entity item, Slot slot)
        {
			SlotSizePreview slotSizeInfo = GetItemSlotSizePreview(item, slot);
			if (slotSizeInfo != null)
			{
				int additionalSlotSize = slotSizeInfo.AdditionalSize;
				if (additionalSlotSize > 0)
				{
					Slot targetSlot = GetSlot(entity, slotSizeInfo.TargetSlotId);
					if (targetSlot != null)
					{
						ExpandSlotSize(entity, targetSlot, item, additionalSlotSize);
					}				
				}
			}
        }

		/// <summary>
		/// Removes the item's extra size, then evicts every cell at or beyond InventorySize
		/// together with those items, and re-places them first-fit, repacking and retrying once
		/// when needed. An item that still does not fit is left out of Items. The re-adds publish
		/// added events, while the evictions publish none.
		/// </summary>
		private void ReduceSlotSize(Entity entity, Slot modifiedSlot, Entity item, int amount)
		{
			modifiedSlot.RemoveAdditionalSlotSize(item);

			// retrieve all items that now do not fit into the slot anymore
		    List<Entity> itemsRequiredToBeMoved =	(from kvp in modifiedSlot.Inventory where kvp.Key >= modifiedSlot.InventorySize select kvp.Value).ToList<Entity>();
			// remove items from inventory
			modifiedSlot.Inventory.RemoveAll(kvp => kvp.Key >= modifiedSlot.InventorySize);
			modifiedSlot.Items.RemoveAll(i => itemsRequiredToBeMoved.Contains(i));
		    

			// try to reposition all removed items
			foreach (var requiredItem in itemsRequiredToBeMoved)
		    {
				if (!TryAdd(requiredItem, entity, modifiedSlot))
				{
					// reorder inventory, maybe there is space in different spots now
					ReorderInventory(entity, modifiedSlot);
					TryAdd(requiredItem, entity, modifiedSlot);
				}
			}

			Publish(new InventorySizeChangedEvent()
			{
				Entity = entity,
				Slot = modifiedSlot
			});
		}

        #endregion

	    /// <summary>
	    /// Returns null unless the item has an equipped component carrying an
	    /// AdditionalInventorySpaceComponent, that component accepts slot.Id, and the item has a
	    /// StatusValueContainer. Only the first qualifying equipped component is used.
	    /// </summary>
	    private SlotSizePreview GetItemSlotSizePreview(Entity item, Slot slot)
	    {
		    if (item == null)
			    return null;
			
		    var itemEquippedComponents = item.GetComponents<ItemEquippedComponent>();
		    if (!itemEquippedComponents.Any())
				return null;

		    var itemEquippedComponent = itemEquippedComponents.FirstOrDefault(p => p.Components.OfType<AdditionalInventorySpaceComponent>().Any());
		    if (itemEquippedComponent == null)
		    {
				return null;
			}

		    if (itemEquippedComponent.IsSlotValid(slot.Id) == false)
		    {
			    // the item is equipped in a different slot than this components wants to expand (e.g. backpack worn but we call expandSlotSize with the belt)
			    return null;
		    }

		    StatusValueContainer statusValueContainer;
		    if (!item.TryGetComponent(out statusValueContainer))
			    return null;

		    StatusValue statusValueItemSlotCount = statusValueContainer.GetById(ItemSlotCountStatusValueId);

		    AdditionalInventorySpaceComponent additionalInventorySpaceComponent = itemEquippedComponent.Components.FirstOrDefault(p => p is AdditionalInventorySpaceComponent) as AdditionalInventorySpaceComponent;

		    return new SlotSizePreview
		    {
			    TargetSlotId = additionalInventorySpaceComponent.TargetSlotId,
			    StatusValue = statusValueItemSlotCount
		    };
	    }

	    /// <summary>
	    /// Returns true with nothing done unless the item currently gives its target slot a
	    /// positive extra size. Example: target GetSize 20 including 8 extra, target items using 10
	    /// cells, source slot items using 4: 20 - 8 = 12 covers 10, and 10 + 4 - 8 = 6 also fits in
	    /// 12, so the size is reduced.
	    /// </summary>
	    private bool SlotSizeReduction(Entity entity, Entity item, Slot slot)
	    {
		    SlotSizePreview slotSizeInfo = GetItemSlotSizePreview(item, slot);
		    if (slotSizeInfo != null)
		    {
			    int additionalSlotSize = slotSizeInfo.AdditionalSize;
				Slot targetSlot = GetSlot(entity, slotSizeInfo.TargetSlotId);
				if (targetSlot != null)
				{
					// This is the extra size recorded for the item, which can differ from the
					// current status value when that value has just changed.
					int equippedAdditionalSlotSize = targetSlot.GetAdditionalSlotSize(item);
					if (equippedAdditionalSlotSize > 0 && additionalSlotSize > 0)
					{
						//check how much space is left after stored items are removed
						int freeSpaceAfterSlotSizeActionFill = targetSlot.GetSize() - additionalSlotSize;
						//accumulate the size of all stored items
						int spaceUsedByTargetSlotItems = targetSlot.Items.Sum(i => i.GetComponent<ItemInfoComponent>().ItemMask.Mask.Count(m => m));
						if (freeSpaceAfterSlotSizeActionFill < spaceUsedByTargetSlotItems)
						{
							//too much space in container
							mLastErrorCode = -1;
							return false;
						}
						//accumulate the size of all items in source slot
						int sourceUsedSlotSize = spaceUsedByTargetSlotItems + slot.Items.Sum(i => i.GetComponent<ItemInfoComponent>().ItemMask.Mask.Count(m => m)); ;
						//incorporate the size of the container worn into the calculation
						int fullSourceSlotSize = sourceUsedSlotSize - equippedAdditionalSlotSize;
						if (freeSpaceAfterSlotSizeActionFill < fullSourceSlotSize)
						{
							//not enough space to fit items used by removed container
							mLastErrorCode = -2;
							return false;
						}
						// do the reduction
						ReduceSlotSize(entity, targetSlot, item, additionalSlotSize);
						return true;
					}
				}
			}

		    return true;
	    }

	    /// <summary>
	    /// Matches on Slot.Id rather than on the dictionary key.
	    /// </summary>
	    public Slot GetSlot(Entity entity, int slotId)
	    {
		    if (entity == null)
			    return null;

		    SlotsComponent slotsComponent;
		    if (entity.TryGetComponent(out slotsComponent))
		    {
			    return slotsComponent.Slots.Values.FirstOrDefault(p => p.Id == slotId);
		    }
		    return null;
	    }

        public Entity GetOwner(Entity item)
        {
            OwnerComponent ownerComponent;
            if (item.TryGetComponent(out ownerComponent))
            {
                return ownerComponent.Owner;
            }

            return null;
        }

	    /// <summary>
	    /// Acts only on item-slot-count changes of an owned item that the EquipmentSystem lists as
	    /// equipped by its owner.
	    /// </summary>
	    public void On(StatusValueChangedEvent eventData)
	    {
		    var changedEntity = eventData.Entity;
		    var entityOwner = GetOwner(changedEntity);
			
		    if (entityOwner == null || eventData.StatusValueModification == null || eventData.StatusValueModification.ID != ItemSlotCountStatusValueId)
		    {
				return;
			}
		    // The match is by entity Id across every equipped slot.
		    var equippedSlots = mMetaSystems.EquipmentSystem.GetEquippedItems(entityOwner);
		    bool validEquipped = false;

		    foreach (Slot slot in equippedSlots.Keys)
		    {
			    foreach (Entity item in equippedSlots[slot])
			    {
				    if (item.Id == changedEntity.Id)
				    {
					    validEquipped = true;
				    }
			    }
		    }

		    if (!validEquipped)
		    {
			    return;
		    }

		    SlotsComponent slotsComponent;
		    if (entityOwner.TryGetComponent(out slotsComponent))
		    {
			    //check each slot if the changedEntity is worn
			    foreach (int slotKey in slotsComponent.Slots.Keys)
			    {
				    Slot slot = slotsComponent.Slots[slotKey];
				    if (eventData.StatusValueModification.Delta > 0)
				    {
					    SlotSizeExpansion(entityOwner, changedEntity, slot);
				    }
				    else if (eventData.StatusValueModification.Delta < 0)
				    {
					    SlotSizeReduction(entityOwner, changedEntity, slot);
				    }
			    }
		    }
		}

        #region Remove malposition of transient UID component
        /// <summary>
        /// When a despawned entity is an inventory item, all of its UniqueIdComponents are removed.
        /// </summary>
        public void On(EntityDespawnedEvent eventData)
        {
            if (eventData.Entity.IsInventoryItem())
            {
                eventData.Entity.RemoveComponents<UniqueIdComponent>();
            }
        }
        #endregion Remove malposition of transient UID component
    }
}
