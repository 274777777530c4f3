/*
 * Saves and loads the Slots dictionary of a SlotsComponent, writing for each slot only its id and
 * its inventory map from index to item entity reference. Other fields use the base delta encoder.
 * Diff writes an array of { key: slot id, Inventory: [ { key: index, value: reference } ] }
 * objects. ApplyLoadedMember creates no slots: it looks up each saved id in the dictionary
 * returned by getValue, logs and skips ids that are not there, and throws LoadGameException when
 * the structure is malformed. Entity references are resolved through a callback that fills both
 * the slot's Inventory and its Items list. IsSupportedMember uses reflection to check that the
 * Slots, Inventory and Items types still match this layout.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.Items;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using RENSAREN.Client.Savegames.Loading;
using RENSAREN.Client.Savegames.Saving;
using RENSAREN.Client.Savegames.TemplateProviders;
using RENSAREN.Core.Compatibility.Logging;

namespace RENSAREN.Client.Savegames.Encoders
{
    public class SlotsComponentDeltaEncoder : DefaultComponentDeltaEncoder<SlotsComponent>
    {
        /// <summary>
        /// SLOT_ID_FIELD and SLOT_INVENTORY_INDEX_FIELD share the value "key" without clashing,
        /// because one is stored on slot objects and the other on inventory entry objects.
        /// </summary>
        private const string SLOT_ID_FIELD = "key";
        private const string SLOT_INVENTORY_INDEX_FIELD = "key";
        private const string SLOT_INVENTORY_ENTITY_FIELD = "value";
        private const string SLOT_INVENTORY_FIELD = "Inventory";

        protected override ISavedValue Diff(ISavegameValueFactory valueFactory, ISavegameSaveUtilities utilities, SlotsComponent instance, SlotsComponent template, string fieldName, Type valueType, object instanceValue)
        {
            if (fieldName == "Slots")
            {
                // The template is not consulted, so every slot is written in full. Example: slot 3
                // holding entity E at index 0 gives [ { key: 3, Inventory: [ { key: 0, value:
                // ref(E) } ] } ].
                var result = valueFactory.CreateArray();

                foreach (var keyValuePair in instance.Slots)
                {
                    var slotId = keyValuePair.Key;
                    var slot = keyValuePair.Value;

                    var slotSave = valueFactory.CreateObject();
                    slotSave.Store(SLOT_ID_FIELD, valueFactory.CreateInt(slotId));

                    var slotInventory = valueFactory.CreateArray();

                    foreach (var inventoryEntry in slot.Inventory)
                    {
                        var inventoryEntryId = inventoryEntry.Key;
                        var inventoryEntryItemSave = inventoryEntry.Value;

                        var slotInventoryEntrySave = valueFactory.CreateObject();
                        slotInventoryEntrySave.Store(SLOT_INVENTORY_INDEX_FIELD, valueFactory.CreateInt(inventoryEntryId));
                        // The entity is written with CreateReference, and loading turns it back
                        // into an Entity with ResolveReference.
                        slotInventoryEntrySave.Store(SLOT_INVENTORY_ENTITY_FIELD, valueFactory.CreateReference(inventoryEntryItemSave));
                        slotInventory.Add(slotInventoryEntrySave);
                    }

                    slotSave.Store(SLOT_INVENTORY_FIELD, slotInventory);

                    result.Add(slotSave);
                }

                return result;
            }

            return base.Diff(valueFactory, utilities, instance, template, fieldName, valueType, instanceValue);
        }

        protected override bool ApplyLoadedMember(SlotsComponent instance, Action<object> setValue, Func<object> getValue, string fieldName, Type memberType, LoadedValue loadedValue, ISavegameLoadUtilities utilities)
        {
            if (fieldName == "Slots")
            {
                LoadedArray loadedSlots;

                // Any structural mismatch throws and aborts the load. A saved slot id that no
                // longer exists is the one case that only logs.
                if (!loadedValue.TryCast(out loadedSlots))
                {
                    throw new LoadGameException($"{nameof(SlotsComponentDeltaEncoder)}.{nameof(ApplyLoadedMember)}: {fieldName}: Couldn't cast value to array");
                }

                foreach (var loadedSlotValue in loadedSlots)
                {
                    LoadedObject loadedSlotObject;

                    if (!loadedSlotValue.TryCast(out loadedSlotObject))
                    {
                        throw new LoadGameException($"{nameof(SlotsComponentDeltaEncoder)}.{nameof(ApplyLoadedMember)}: {fieldName}: Couldn't cast array entry to object");
                    }

                    int slotId;

                    if (!loadedSlotObject.TryGet(SLOT_ID_FIELD, out slotId))
                    {
                        throw new LoadGameException($"{nameof(SlotsComponentDeltaEncoder)}.{nameof(ApplyLoadedMember)}: {fieldName}: Couldn't retrieve {nameof(SLOT_ID_FIELD)}");
                    }

                    Slot slot;

                    // getValue supplies the component's current Slots dictionary;
                    // IsSupportedMember is what confirms the Dictionary<int, Slot> type this cast
                    // assumes.
                    if (!((Dictionary<int, Slot>)getValue()).TryGetValue(slotId, out slot))
                    {
                        Logger.Default.Error(string.Format("{0}.{1}: {2}: No slot {3} exists!", nameof(SlotsComponentDeltaEncoder), nameof(ApplyLoadedMember), fieldName, GameLogicIDs.GetShortPropertyName(slotId)));

                        // A saved slot that the current component lacks is skipped together with
                        // its whole inventory.
                        continue;
                    }

                    LoadedArray slotInventory;

                    if (!loadedSlotObject.TryGet(SLOT_INVENTORY_FIELD, out slotInventory))
                    {
                        throw new LoadGameException($"{nameof(SlotsComponentDeltaEncoder)}.{nameof(ApplyLoadedMember)}: {fieldName}: Couldn't retrieve {nameof(SLOT_INVENTORY_FIELD)}");
                    }

                    foreach (var inventoryEntryValue in slotInventory)
                    {
                        LoadedObject inventoryEntry;

                        if (!inventoryEntryValue.TryCast(out inventoryEntry))
                        {
                            throw new LoadGameException($"{nameof(SlotsComponentDeltaEncoder)}.{nameof(ApplyLoadedMember)}: {fieldName}.slot[{GameLogicIDs.GetShortPropertyName(slotId)}]:  Couldn't cast to object");
                        }

                        int inventoryIndex;

                        if (!inventoryEntry.TryGet(SLOT_INVENTORY_INDEX_FIELD, out inventoryIndex))
                        {
                            throw new LoadGameException($"{nameof(SlotsComponentDeltaEncoder)}.{nameof(ApplyLoadedMember)}: {fieldName}.slot[{GameLogicIDs.GetShortPropertyName(slotId)}]:  Couldn't retrieve {nameof(SLOT_INVENTORY_INDEX_FIELD)}");
                        }

                        LoadedValue inventoryEntity;

                        if (!inventoryEntry.TryGet(SLOT_INVENTORY_ENTITY_FIELD, out inventoryEntity))
                        {
                            throw new LoadGameException($"{nameof(SlotsComponentDeltaEncoder)}.{nameof(ApplyLoadedMember)}: {fieldName}.slot[{GameLogicIDs.GetShortPropertyName(slotId)}]:  Couldn't retrieve {nameof(SLOT_INVENTORY_ENTITY_FIELD)}");
                        }

                        // The lambda captures slot and inventoryIndex, which are declared inside
                        // the loop bodies, so each callback uses its own entry's values whenever
                        // ResolveReference invokes it.
                        utilities.ResolveReference<Entity>(inventoryEntity, v =>
                        {
                            // Inventory.Add throws ArgumentException if the index is already
                            // present in the slot. Items gets each entity only once, even when the
                            // entity fills several indexes.
                            slot.Inventory.Add(inventoryIndex, v);

                            if (!slot.Items.Contains(v))
                            {
                                slot.Items.Add(v);
                            }
                        });
                    }
                }

                return true;
            }

            return base.ApplyLoadedMember(instance, setValue, getValue, fieldName, memberType, loadedValue, utilities);
        }

        public override DeltaEncoderSupportedMemberResult IsSupportedMember(ITemplateProviderStorage templateStorage, MemberInfo memberInfo, Type memberType)
        {
            // If the reflected Slots, Inventory or Items types differ from what Diff and
            // ApplyLoadedMember assume, an error result is returned before that code runs on a
            // mismatched layout.
            var property = typeof(SlotsComponent).GetProperty("Slots");

            if (IsSameMemberInfo(memberInfo, property))
            {
                if (property.PropertyType != typeof(Dictionary<int, Slot>))
                {
                    return new DeltaEncoderSupportedMemberResult($"{nameof(SlotsComponent)}{nameof(SlotsComponent.Slots)}: Type has changed. Please correct the diff algorithm above!");
                }

                if (typeof(Slot).GetField(SLOT_INVENTORY_FIELD).FieldType != typeof(Dictionary<int, Entity>))
                {
                    return new DeltaEncoderSupportedMemberResult($"{nameof(Slot)}{SLOT_INVENTORY_FIELD}: Type has changed. Please correct the diff algorithm above!");
                }

                if (typeof(Slot).GetField("Items").FieldType != typeof(List<Entity>))
                {
                    return new DeltaEncoderSupportedMemberResult($"{nameof(Slot)}Items: Type has changed. Please correct the diff algorithm above!");
                }

                // Inventory and Items are the only members this encoder writes or fills. The
                // others named here are not saved and keep whatever values the existing slot
                // already has.
                return CheckHandledMembers(typeof(Slot),
                    "Condition",
                    SLOT_INVENTORY_FIELD,
                    "InventorySize",
                    "InventoryWidth",
                    "Items",
                    "NumberOfMaxAllowedItems",
                    "AllowOnlyTwoSlotItems",
                    "Id",
                    "Name",
                    "HideIfEmpty",
                    "mAdditionalSlotSize"
                );
            }

            return base.IsSupportedMember(templateStorage, memberInfo, memberType);
        }
    }
}
