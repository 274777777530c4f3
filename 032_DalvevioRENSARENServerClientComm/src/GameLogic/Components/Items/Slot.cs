/*
 * Describes one inventory slot: its configuration (condition, size, width, id, name and limits)
 * plus its runtime contents in Inventory and Items. Items can enlarge the slot by registering
 * extra size under themselves, and GetSize adds the sum of these to InventorySize. Instantiate
 * copies only configuration and is virtual so subclasses can extend it. Members marked fsIgnore
 * stay out of FullSerializer output.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions.ItemConditions;
using FullSerializer;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.Items
{
    public class Slot
    {
        [fsIgnore]
        public Dictionary<int, Entity> Inventory = new Dictionary<int, Entity>();

        [fsIgnore]
        public List<Entity> Items = new List<Entity>();

        /// <summary>
        /// Defaults to TrueSlotCondition rather than null, so a slot built without a condition
        /// still has one to call.
        /// </summary>
        public IItemSlotCondition Condition { get; set; } = new TrueSlotCondition();
        public int InventorySize { get; set; }

        public int InventoryWidth { get; set; } = 1;

        public bool AllowOnlyTwoSlotItems { get; set; }

        public int Id { get; set; }

        public int NumberOfMaxAllowedItems { get; set; } = -1;

        public bool HideIfEmpty { get; set; }

        public string Name { get; set; } = "";

        [fsIgnore]
        private Dictionary<Entity, int> mAdditionalSlotSize = new Dictionary<Entity, int>();

        public void SetAdditionalSlotSize(Entity item, int size)
        {
            // Setting a value again for the same item replaces it rather than adding to it, so
            // repeated calls do not accumulate.
            if (this.mAdditionalSlotSize.ContainsKey(item))
            {
                this.mAdditionalSlotSize[item] = size;
                return;
            }

            this.mAdditionalSlotSize.Add(item, size);
        }

        public bool RemoveAdditionalSlotSize(Entity entity)
        {
            // Returns false when the entity had no entry.
            return this.mAdditionalSlotSize.Remove(entity);
        }

        public int GetAdditionalSlotSize(Entity entity)
        {
            if (this.mAdditionalSlotSize.ContainsKey(entity))
            {
                return this.mAdditionalSlotSize[entity];
            }

            // Items that never registered contribute 0.
            return 0;
        }

        public int GetAdditionalSlotSize()
        {
            // Sums every item's contribution; with no entries the result is 0.
            int size = 0;
            foreach (var kvp in this.mAdditionalSlotSize)
            {
                size += kvp.Value;
            }
            return size;
        }

        public int GetSize()
        {
            // Example: InventorySize 4 with two items adding 2 and 3 gives 9. After
            // RemoveAdditionalSlotSize on the second item, it gives 6.
            return this.InventorySize + GetAdditionalSlotSize();
        }

        [UsedImplicitly]
        public Slot()
        {
        }

        public virtual Slot Instantiate()
        {
            // Inventory, Items and the additional-size table are not copied, so the clone starts
            // empty; Condition is shared by reference.
            return new Slot()
                   {
                       Condition = this.Condition,
                       Id = this.Id,
                       InventorySize = this.InventorySize,
                       InventoryWidth = this.InventoryWidth,
                       Name = this.Name,
                       NumberOfMaxAllowedItems = this.NumberOfMaxAllowedItems,
                       AllowOnlyTwoSlotItems = this.AllowOnlyTwoSlotItems,
                       HideIfEmpty = this.HideIfEmpty,
                   };
        }

        public override string ToString()
        {
            return $"{nameof(Slot)}(id: {GameLogicIDs.GetShortPropertyName(this.Id)}, name: {this.Name})";
        }
    }
}
