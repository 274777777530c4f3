/*
 * Reads the source's SlotsComponent rather than a target's, and passes when any slot listed in
 * SlotIds exists and, according to the inventory system, has at least one free place. IDs are
 * tried in list order and unknown IDs are skipped. An empty list or a source without slots fails.
 */
using System;
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.Items;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Inventory;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions.Jan {
    public class TargetHasEmptySlotsCondition : ASourceCondition, IBaseCondition {
        /// <summary>
        /// Starts empty, so the condition fails until slot IDs are added.
        /// </summary>
        public List<int> SlotIds { get; set; } = new List<Int32>();

        [UsedImplicitly]
        public TargetHasEmptySlotsCondition() {
        }

        public override bool IsFulfilledBy(ActivityParameters activityParameters) {
            Entity source = activityParameters.Source;
            IInventorySystem inventorySystem = activityParameters.GameworldInstance.MetaSystemsContext.InventorySystem;

            SlotsComponent slotsComponent;
            if (source.TryGetComponent(out slotsComponent)) {
                foreach (var slotId in SlotIds) {
                    Slot slot;
                    if (slotsComponent.Slots.TryGetValue(slotId, out slot) && inventorySystem.GetNumberOfFreeSlots(slot) > 0) {
                        return true;
                    }
                }
            }

            return false;
        }
    }
}
