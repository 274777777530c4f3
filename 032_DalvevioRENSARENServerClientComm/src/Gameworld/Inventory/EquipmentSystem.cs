/*
 * Tracks which item each entity has selected and applies or removes the effects of items placed in
 * equipment slots. Inventory, component and entity-lifecycle events drive it: an item entering an
 * equipment slot gets its item-equipped components instantiated onto the holder, and those runtime
 * components are removed again when it leaves. Slots flagged to select on equip also update the
 * holder's current selected item component and publish a selected-item-changed event. Weapon
 * cycling builds a sorted list of usable hand and carry items ending with a shared unarmed
 * placeholder, then moves or swaps the chosen neighbour into the hand slot through the inventory
 * system.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.Items;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Items;
using Dalvevio.RENSAREN.ServerClientCommons.Events;
using Dalvevio.Events;
using RENSAREN.Core.Compatibility.Logging;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Inventory
{
    public class EquipmentSystem : AnEventPublisher, IEquipmentSystem, IEventSystemInterest,
        IEventListener<InventoryItemAddedEvent>, IEventListener, IEventListener<InventoryItemRemovedEvent>,
        IEventListener<ComponentRemovedEvent>, IEventListener<ComponentAddedEvent<SlotsComponent>>,
        IEventListener<EntitySpawnedEvent>, IEventListener<EntitySystemLoadedEvent>
    {
        /// <summary>
        /// Ids of the hand, carry and right-hand equipment slots and of the melee-reduction debuff
        /// status, matched against Slot.Id and the holder's status values.
        /// </summary>
        private const int EquipmentSlotHand = 2293761;
        private const int EquipmentSlotCarrySlot = 2293860;
        private const int EquipmentSlotRightHand = 2293962;
        private const int StatusDebuffMeleeWeaponReduction = 262244;

        private readonly EntitySystem mEntitySystem;
        private readonly IInventorySystem mInventorySystem;
        /// <summary>
        /// Placeholder entity meaning nothing is selected; being static, each constructed
        /// EquipmentSystem replaces it with a new entity from its own entity system, and all
        /// comparisons use the latest one.
        /// </summary>
        private static Entity sUnarmed;

        public EquipmentSystem(EntitySystem entitySystem, IInventorySystem inventorySystem)
        {
            mEntitySystem = entitySystem;
            mInventorySystem = inventorySystem;
            sUnarmed = mEntitySystem.CreateEntity();
        }

        public bool EquipNextWeaponInHand(Entity target)
        {
            // Steps one entry forward in the list from GetEquippableHandWeaponItems; after the
            // trailing unarmed entry it wraps back to the first weapon.
            return EquipWeaponInHand(target, 1);
        }

        public bool EquipPreviousWeaponInHand(Entity target)
        {
            return EquipWeaponInHand(target, -1);
        }

        /// <summary>
        /// Returns the lowest inventory key mapped to the item, or -1 when the slot does not hold
        /// it; for example keys {3: item, 1: item} give 1.
        /// </summary>
        private int GetSlotIndex(Slot slot, Entity item)
        {
            List<int> indices = slot.Inventory.Where(p => p.Value == item).Select(p => p.Key).ToList();
            indices.Sort();
            if (indices.Count > 0)
            {
                return indices[0];
            }

            return -1;
        }

        public bool EquipItemInHand(Entity target, Entity newItem)
        {
            // Unequip item:
            if (newItem == sUnarmed)
            {
                // Requesting the placeholder clears the current selection instead of moving
                // anything.
                DeselectCurrentItem(target);
                return true;
            }

            // The selection's position in the cycling list, the hand slot, and the slot positions
            // of both items are gathered up front because they are the arguments of the swap.
            Entity equippedItem = GetCurrentSelectedItemForEquipmentSystem(target);
            int equippedItemIndex = GetEquippedItemIndex(target);
            Slot handSlot = GetSlot(target, EquipmentSlotHand);

            Slot sourceSlot = mInventorySystem.FindSlotOfItem(target, newItem);
            int equippedSlotIndex = GetSlotIndex(handSlot, equippedItem);
            int sourceSlotIndex = GetSlotIndex(sourceSlot, newItem);

            // With nothing selected, the item to trade places with is the first item physically in
            // the hand slot rather than a selection.
            if (equippedItem == sUnarmed)
            {
                // we have to switch the items from the handslot to that other
                equippedItem = GetCurrentEquippedHandItem(target);
                equippedSlotIndex = GetSlotIndex(handSlot, equippedItem);
                // A plain move is tried first; the current selection is null here, so the
                // non-forced SelectItem still takes effect.
                if (mInventorySystem.MoveItemFromSlotToSlot(newItem, target, sourceSlot, target, handSlot))
                {
                    SelectItem(newItem, target);
                    return true;
                }

                // A move can fail because the item is already in the hand slot; then it only needs
                // to be selected.
                if (handSlot.Items.Contains(newItem))
                {
                    // item is already in hand, don't do anything
                    SelectItem(newItem, target);
                    return true;
                }

                return SwapEquippedItem(target, newItem, equippedItem, sourceSlot, handSlot, sourceSlotIndex, 
                    equippedSlotIndex);
            }

            // With a real selection, the swap runs only if that selection is in the cycling list
            // and the new item was found in its source slot; the && order skips the swap
            // otherwise.
            return equippedItemIndex > -1 &&
                   sourceSlotIndex > -1 &&
                   SwapEquippedItem(target, newItem, equippedItem, sourceSlot, handSlot, sourceSlotIndex, equippedSlotIndex);
        }

        /// <summary>
        /// Tries the inventory system's own swap first and falls back to the manual remove, move
        /// and add sequence.
        /// </summary>
        private bool SwapEquippedItem(Entity target, Entity newItem, Entity equippedItem, Slot sourceSlot,
            Slot handSlot, int sourceSlotIndex, int equippedSlotIndex)
        {
            bool success = mInventorySystem.TrySwapItems(newItem, equippedItem, target, target, sourceSlot, handSlot,
                sourceSlotIndex, equippedSlotIndex);

            if (!success)
            {
                success = SwapItemsManually(equippedItem, newItem, target, target, sourceSlot, handSlot, sourceSlotIndex,
                    equippedSlotIndex);
            }

            if (success)
            {
                // Forced because a selection already exists and a non-forced SelectItem would keep
                // it.
                SelectItem(newItem, target, true);

                return true;
            }

            return false;
        }

        public bool IsHandSlot(Slot slot)
        {
            if (slot == null)
            {
                // A null slot is never treated as the hand slot.
                return false;
            }

            return slot.Id == EquipmentSlotHand;
        }

        public bool IsAutoSwitchItem(Entity item)
        {
            // Items without a type component count as Undefined and are never auto-switch items.
            InventoryItemType type = GetInventoryItemType(item);
            return type == InventoryItemType.Weapon || type == InventoryItemType.HeavyWeapon || type == InventoryItemType.Explosives;
        }

        /// <summary>
        /// Builds the cycling order: the current selection unless unarmed, then auto-switch items
        /// from the hand slot (excluding the selection) and from the carry slot. The list is then
        /// sorted and the placeholder appended. If either slot is missing, the result is empty and
        /// does not contain the placeholder either.
        /// </summary>
        public List<Entity> GetEquippableHandWeaponItems(Entity target)
        {
            List<Entity> ret = new List<Entity>();
            Slot handSlot = GetSlot(target, EquipmentSlotHand);
            Slot carrySlot = GetSlot(target, EquipmentSlotCarrySlot);
            if (carrySlot == null || handSlot == null)
            {
                return ret;
            }

            Entity current = GetCurrentSelectedItemForEquipmentSystem(target);
            List<Entity> handItems = handSlot.Items.Where(p => IsAutoSwitchItem(p) && p != current).ToList();
            List<Entity> carryItems = carrySlot.Items.Where(p => IsAutoSwitchItem(p)).ToList();
            handItems.AddRange(carryItems);
            if (current != sUnarmed)
            {
                // The selection is added whatever its item type, so FindIndex can locate it in the
                // list.
                ret.Add(current);
            }

            foreach (Entity item in handItems)
            {
                InventoryItemType type = GetInventoryItemType(item);
                if (type == InventoryItemType.Weapon || type == InventoryItemType.HeavyWeapon)
                {
                    // Weapons and heavy weapons are kept only if the hand slot's condition would
                    // accept them.
                    if (handSlot.Condition.IsFulfilledBy(new ItemSlotContext {Item = item, Slot = handSlot}))
                    {
                        ret.Add(item);
                    }
                }
                else
                {
                    int reference = item.GetComponent<TemplateReferenceComponent>().Reference;
                    // Other auto-switch items, such as explosives, appear once per template
                    // reference, so several copies of one template give a single entry.
                    if (!ret.Exists(p => p.GetComponent<TemplateReferenceComponent>().Reference == reference))
                    {
                        ret.Add(item);
                    }
                }
            }

            // Orders by template reference and then by entity Id; for example (ref 5, id 9), (ref
            // 3, id 4), (ref 5, id 2) become (3,4), (5,2), (5,9). The stable order keeps next and
            // previous consistent between calls.
            ret.Sort((a, b) =>
            {
                TemplateReferenceComponent ra = a.GetComponent<TemplateReferenceComponent>();
                TemplateReferenceComponent rb = b.GetComponent<TemplateReferenceComponent>();
                int comparison = ra.Reference.CompareTo(rb.Reference);
                if (comparison == 0)
                {
                    comparison = a.Id.CompareTo(b.Id);
                }

                return comparison;
            });

            // The placeholder goes last, so next after the last weapon selects unarmed and next
            // after unarmed wraps to the first weapon.
            ret.Add(sUnarmed);
            return ret;
        }

        public Dictionary<Slot, List<Entity>> GetEquippedItems(Entity target)
        {
            SlotsComponent slotsComponent;
            Dictionary<Slot, List<Entity>> dict = new Dictionary<Slot, List<Entity>>();

            if (target.TryGetComponent(out slotsComponent))
            {
                // Only slots of type EquipmentSlot are considered; each contributes just its first
                // item, and empty slots get no entry.
                foreach (Slot slot in
                    slotsComponent.Slots.Where(p => p.Value is EquipmentSlot).Select(p => p.Value))
                {
                    Entity item = slot.Items.FirstOrDefault();
                    if (item != null)
                    {
                        if (!dict.ContainsKey(slot))
                        {
                            dict.Add(slot, new List<Entity>());
                        }

                        dict[slot].Add(item);
                    }
                }
            }

            return dict;
        }

        public List<Entity> GetArmorForTargetArea(Entity target, int targetAreaId)
        {
            // If the entity has no hit area for this id, the component is null and no armour
            // matches, giving an empty list.
            TargetHitAreaComponent targetHitAreaComponent = target.GetTargetHitAreaComponent(targetAreaId);

            List<Entity> ret = new List<Entity>();
            foreach (Entity item in GetEquippedItems(target).SelectMany(p => p.Value))
            {
                ArmorComponent armorComponent;
                if (item != null
                    && item.TryGetComponent(out armorComponent)
                    && targetHitAreaComponent != null)
                {
                    // Matching uses the hit area component's own Id, not the requested
                    // targetAreaId.
                    if (armorComponent.ProtectedTargetHitAreasIds.Contains(targetHitAreaComponent.Id))
                    {
                        ret.Add(item);
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Replaces the selection when nothing is selected or forceSelect is set. Otherwise a
        /// selection that has a weapon definition is kept, and an item with a weapon definition
        /// replaces one that lacks it. An item without one redirects to another weapon-definition
        /// item from the hand slot, if any. A null item never replaces a selection without force.
        /// </summary>
        public void SelectItem(Entity item, Entity entity, bool forceSelect = false)
        {
            if (entity == null)
            {
                return;
            }

            Entity newItem = item;

            SlotsComponent slotsComponent;
            CurrentSelectedItemComponent currentSelectedItemComponent;
            if (!entity.TryGetComponent(out slotsComponent) ||
                !entity.TryGetComponent(out currentSelectedItemComponent))
            {
                // can not select an item, no inventory within this entity.
                return;
            }

            // For example, if the current selection is a tool without a weapon definition and item
            // is a sword with one, the block falls through and the sword becomes selected.
            if (currentSelectedItemComponent.Entity == item || (currentSelectedItemComponent.Entity != null && !forceSelect))  // nothing to do here
            {
                if (item == null)
                {
                    return;
                }

                if (currentSelectedItemComponent.Entity != null &&
                    currentSelectedItemComponent.Entity.HasComponent<WeaponDefinitionComponent>())
                {
                    // current weapon is not null and is a weapon definition.
                    return;
                }

                if (!item.HasComponent<WeaponDefinitionComponent>())
                {
                    // select another weapon definition from the hand slot instead:
                    Slot handSlot;
                    if (!slotsComponent.Slots.TryGetValue(EquipmentSlotHand, out handSlot))
                    {
                        return;
                    }

                    // Skips both the requested item and the current selection so a different
                    // weapon-definition item is chosen.
                    Entity handItem = handSlot.Items.FirstOrDefault(
                        i => i != item && i != currentSelectedItemComponent.Entity
                             && i.HasComponent<WeaponDefinitionComponent>());
                    if (handItem == null)
                    {
                        // no other weapon in the hand slot
                        return;
                    }

                    newItem = handItem;
                }
            }

            // The event carries the slot where the inventory system finds the chosen item, looked
            // up after the component is updated.
            currentSelectedItemComponent.Entity = newItem;
            Slot sourceSlot = mInventorySystem.FindSlotOfItem(entity, newItem);
            Publish(new SelectedItemChangedEvent { Item = newItem, Entity = entity, Slot = sourceSlot});
        }

        public bool DeselectCurrentItem(Entity entity)
        {
            if (entity == null)
            {
                return false;
            }

            Entity newItem = GetCurrentSelectedItemForEquipmentSystem(entity);

            // Returns false when nothing is selected, because there is nothing to clear.
            if (newItem == sUnarmed)
            {
                // nothing to do here, current selected item already sUnarmed.
                return false;
            }

            return DeselectItem(newItem, entity);
        }

        public bool DeselectItem(Entity item, Entity entity)
        {
            if (entity == null)
            {
                return false;
            }

            SlotsComponent slotsComponent;
            CurrentSelectedItemComponent currentSelectedItemComponent;
            if (!entity.TryGetComponent(out slotsComponent) ||
                !entity.TryGetComponent(out currentSelectedItemComponent))
            {
                // can not deselect an item, no inventory within this entity.
                return false;
            }

            // Only the currently selected item can be deselected; any other item leaves the
            // selection untouched and returns false.
            if (currentSelectedItemComponent.Entity != item)
            {
                return false;
            }

            currentSelectedItemComponent.Entity = null;
            // Listeners receive a null item and slot to signal that nothing is selected.
            Publish(new SelectedItemChangedEvent { Item = null, Entity = entity, Slot = null });
            return true;
        }

        private IEnumerable<Entity> GetItemsInHand(Entity target)
        {
            Slot slot = GetSlot(target, EquipmentSlotHand);
            if (slot != null)
            {
                return slot.Items;
            }

            // An empty list when there is no hand slot, so GetCurrentEquippedHandItem yields null.
            return new List<Entity>();
        }

        private Entity GetCurrentEquippedHandItem(Entity target)
        {
            return GetItemsInHand(target).FirstOrDefault();
        }

        // callback
        public void On(ComponentAddedEvent<SlotsComponent> eventData)
        {
            // The equipped items found in the entity's slots are unequipped and then equipped
            // again, so their runtime components are rebuilt.
            SetupInventory(eventData.Entity, true);
        }

        // callback
        public void On(ComponentRemovedEvent eventData)
        {
            // Only the removal of a slots component matters; the items are unequipped without
            // being re-equipped.
            SlotsComponent slotsComponent = eventData.Component as SlotsComponent;
            if (slotsComponent == null)
            {
                return;
            }

            SetupInventory(eventData.Entity, false);
        }

        public void On(EntitySpawnedEvent eventData)
        {
            CurrentSelectedItemComponent currentSelectedItemComponent = null;
            // Only newly spawned entities with a selected-item component and no selection get a
            // default; loaded entities keep their stored state.
            if (eventData.IsExistingEntity ||
                !eventData.Entity.TryGetComponent(out currentSelectedItemComponent) || currentSelectedItemComponent.Entity !=null)
            {
                return;
            }

            // select equipped hand item
            Entity newCurrentItem = GetCurrentEquippedHandItem(eventData.Entity);
            // With an empty hand slot this passes null, which SelectItem ignores when nothing is
            // selected.
            SelectItem(newCurrentItem, eventData.Entity);
        }

        // callback of the inventory system:
        public void On(InventoryItemAddedEvent eventData)
        {
            if (eventData.Slot is EquipmentSlot)
            {
                // Effects are applied before the selection so listeners of the selection change
                // already see the item's runtime components.
                OnEquip(eventData.Entity, eventData.Item, eventData.Slot);
                if ((eventData.Slot as EquipmentSlot).SelectItemWhenEquipped)
                {
                    // Non-forced, so an existing selection is replaced only under SelectItem's
                    // weapon-definition rules.
                    SelectItem(eventData.Item, eventData.Entity);
                }
            }
        }

        // callback of the inventory system:
        public void On(InventoryItemRemovedEvent eventData)
        {
            if (eventData.Slot is EquipmentSlot)
            {
                OnUnequip(eventData.Entity, eventData.Item, eventData.Slot);
                // The && order means deselection is attempted only for select-on-equip slots, and
                // the block runs only if the removed item was the selection.
                if ((eventData.Slot as EquipmentSlot).SelectItemWhenEquipped && DeselectItem(eventData.Item, eventData.Entity))
                {
                    // item was currently equipped in the users hand so we need to equip something else:
                    Entity newItem = GetItemsInHand(eventData.Entity).FirstOrDefault();
                    // If the hand slot is empty, the entity is left with no selection.
                    if (newItem != null)
                    {
                        // item is deselected. equip next item in the hand slot
                        SelectItem(newItem, eventData.Entity);
                    }
                }
            }
        }

        public Entity GetCurrentSelectedItem(Entity target)
        {
            if (target != null)
            {
                CurrentSelectedItemComponent currentSelectedItemComponent;
                if (target.TryGetComponent(out currentSelectedItemComponent))
                {
                    return currentSelectedItemComponent.Entity;
                }
            }

            // Null for a null target or one without a selected-item component.
            return null;
        }

        public Entity GetCurrentSelectedItemForEquipmentSystem(Entity target)
        {
            Entity selected = GetCurrentSelectedItem(target);
            // Maps a missing selection to the placeholder so it can be found in the cycling list
            // and compared by reference.
            return selected == null ? sUnarmed : selected;
        }

        private int GetEquippedItemIndex(Entity target)
        {
            List<Entity> handItems = GetEquippableHandWeaponItems(target);
            if (!handItems.Any())
            {
                // -1 both for an empty list and, through FindIndex, when the selection is not in
                // the list.
                return -1;
            }

            Entity equippedItem = GetCurrentSelectedItemForEquipmentSystem(target);

            return handItems.FindIndex(p => p.Equals(equippedItem));
        }

        private bool EquipWeaponInHand(Entity target, int addition)
        {
            List<Entity> handItems = GetEquippableHandWeaponItems(target);
            if (!handItems.Any())
            {
                return false;
            }

            Entity equippedItem = GetCurrentSelectedItemForEquipmentSystem(target);
            int index = handItems.FindIndex(p => p.Equals(equippedItem));

            // Wraps in both directions. With 4 entries: index 3 and +1 gives 4 % 4 = 0; index 0
            // and -1 gives 3. A selection missing from the list (-1) always gives 0.
            int nid = index < 0 ? 0 : ((index + addition) < 0 ? handItems.Count - 1 : (index + addition) % handItems.Count);
            Entity newEquip = handItems[nid];

            // For example, a list holding only the placeholder while unarmed returns false without
            // changing anything.
            if (equippedItem == newEquip)
            {
                return false;
            }

            return EquipItemInHand(target, newEquip);
        }

        private bool SwapItemsManually(Entity equippedItem, Entity newItem, Entity target, Entity entity, Slot sourceSlot,
            Slot handSlot, int sourceSlotIndex, int equippedSlotIndex)
        {
            // Takes the new item out of its source slot first so the source slot has room for the
            // equipped item.
            if (!mInventorySystem.RemoveItemFromSlot(newItem, target, sourceSlot, true))
            {
                return false;
            }

            if (
                !mInventorySystem.MoveItemFromSlotToSlot(equippedItem, target, handSlot, target,
                    sourceSlot))
            {
                // try to fix
                mInventorySystem.TryAdd(newItem, target, sourceSlot, true, true);
                return false;
            }

            if (
                !mInventorySystem.TryAdd(newItem, target, handSlot, true, true))
            {
                // this should not happen:
                mInventorySystem.MoveItemFromSlotToSlot(equippedItem, target, sourceSlot, target,
                    handSlot);
                mInventorySystem.TryAdd(newItem, target, sourceSlot, true, true);
                return false;
            }

            return true;
        }

        private InventoryItemType GetInventoryItemType(Entity entity)
        {
            InventoryItemTypeComponent component;
            if (entity.TryGetComponent(out component))
            {
                return component.Type;
            }

            return InventoryItemType.Undefined;
        }

        private Slot GetSlot(Entity target, int id)
        {
            SlotsComponent slotsComponent;
            // Null when the entity has no slots component or no slot with that id.
            if (!target.TryGetComponent(out slotsComponent))
            {
                return null;
            }

            Slot slot;
            if(!slotsComponent.Slots.TryGetValue(id, out slot))
            {
                return null;
            }

            return slot;
        }

        // unequip and uninit
        private void OnUnequip(Entity entity, Entity item, Slot slot)
        {
            // Every item-equipped component is cleaned up, and the unequipped event is published
            // even if the item has none.
            IEnumerable<ItemEquippedComponent> components = item.GetComponents<ItemEquippedComponent>();
            foreach (ItemEquippedComponent c in components)
            {
                UnequipRemoveRuntimeComponents(entity, c);
            }

            Publish(new ItemUnequippedEvent { Entity = entity, Item = item, Slot = slot });
        }

        private void UnequipRemoveRuntimeComponents(Entity entity, ItemEquippedComponent equippedComponent)
        {
            // Runtime components are removed only from the entity they were applied to; a
            // component applied elsewhere is left untouched.
            if (equippedComponent.AppliedToEntity != entity)
            {
                return;
            }

            foreach (IInstantiableComponent c in equippedComponent.RuntimeComponents)
            {
                if (!mEntitySystem.RemoveComponent(equippedComponent.AppliedToEntity, c, true))
                {
                    // A failed removal is only logged; the loop continues with the remaining
                    // components.
                    Logger.Debug.Error("EquipmentSystem Unequip: can't remove component " + c +
                                       " from entity because it has not been added");
                }
            }

            // Clearing both fields lets OnEquip apply the component again without treating it as a
            // leftover.
            equippedComponent.RuntimeComponents.Clear();
            equippedComponent.AppliedToEntity = null;
        }

        // equip and init
        private void OnEquip(Entity entity, Entity item, Slot slot)
        {
            IEnumerable<ItemEquippedComponent> components = item.GetComponents<ItemEquippedComponent>();
            foreach (ItemEquippedComponent component in components)
            {
                float statusValue = 0;
                // For the right-hand slot, the debuff value is read before the item's components
                // are added, so it can be restored afterwards.
                if (slot.Id == EquipmentSlotRightHand)
                {
                    statusValue = entity.GetStatusValueOrDefault(StatusDebuffMeleeWeaponReduction, 0);
                }

                // Leftover runtime components are first removed from the entity they were applied
                // to, so one component never applies its instances twice.
                if (component.RuntimeComponents.Count > 0)
                {
                    // This should not happen, somehow an equipped component has still an applied runtime component
                    // We have to fix it
                    UnequipRemoveRuntimeComponents(component.AppliedToEntity, component);
                }

                // Components are added only for slots the item-equipped component accepts;
                // otherwise AppliedToEntity stays unchanged and nothing is added.
                if (component.IsSlotValid(slot.Id))
                {
                    foreach (IInstantiableComponent c in component.Components)
                    {
                        var ci = c.InstantiateIfNecessary();
                        // The created instances are recorded so unequipping removes exactly these
                        // instances from the entity.
                        component.RuntimeComponents.Add(ci);
                        mEntitySystem.AddComponent(entity, ci);
                    }

                    component.AppliedToEntity = entity;
                }

                StatusValueContainer statusValueContainer;
                if (slot.Id == EquipmentSlotRightHand)
                {
                    // Only a positive value read earlier is written back as the modified value
                    // after the new components are in place.
                    if (statusValue > 0 && entity.TryGetComponent(out statusValueContainer))
                    {
                        statusValueContainer.SetModifiedValue(StatusDebuffMeleeWeaponReduction, statusValue);
                    }
                }
            }

            // Published whether or not any component was applied for this slot.
            Publish(new ItemEquippedEvent { Entity = entity, Item = item, Slot = slot });

        }

        private void SetupInventory(Entity entity, bool equip)
        {
            // Every equipped item is unequipped first so repeated setup does not stack runtime
            // components; re-equipping happens only when equip is true.
            Dictionary<Slot, List<Entity>> dict = GetEquippedItems(entity);
            foreach (Slot slot in dict.Keys)
            {
                foreach (Entity item in dict[slot])
                {
                    OnUnequip(entity, item, slot);
                }
            }

            if (equip)
            {
                ReEquipAll(entity, dict);
            }
        }

        private void ReEquipAll(Entity entity, Dictionary<Slot, List<Entity>> dict)
        {
            foreach (Slot slot in dict.Keys)
            {
                foreach (Entity item in dict[slot])
                {
                    OnEquip(entity, item, slot);
                }
            }
        }

        public void On(EntitySystemLoadedEvent eventData)
        {
            // The query result is copied with ToList so iteration runs over a fixed list while
            // OnEquip adds components through the entity system. No unequip runs first; OnEquip
            // clears leftover runtime components per component.
            foreach (Entity entity in mEntitySystem.GetEntitiesWithComponent<SlotsComponent>().ToList())
            {
                Dictionary<Slot, List<Entity>> dict = GetEquippedItems(entity);
                ReEquipAll(entity, dict);
            }
        }
    }
}
