/*
 * Defines AllocatedItem, which records how many units of an item entity are claimed from an owner.
 * Also defines ItemInInventoryCondition, which passes when any item in the searched inventories
 * meets a nested entity condition. The search covers either the source's own SlotsComponent or,
 * with CheckTeammates set, the inventories returned by GetMercenaryAndGlobalStashInventories. Each
 * item is wrapped together with the activity parameters in an EntityCalculationParameters before
 * the nested condition evaluates it.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.Items;
using System.Collections.Generic;
using System.Linq;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions.Jan
{
    public class AllocatedItem
    {
        /// <summary>
        /// Number of units reserved from Item. It starts at 0 and is raised by the allocator.
        /// </summary>
        public int Amount;
        public Entity Item;
        public Entity Owner;

        public override string ToString()
        {
            // Reads Item.Id and Owner.Id, so both fields must be set before ToString is called.
            return $"Allocation(item: {Item.Id}, amount: {Amount}, owner: {Owner.Id})";
        }
    }

    public class ItemInInventoryCondition : ASourceCondition, IBaseCondition
    {
        /// <summary>
        /// Nested condition applied to each item. When it is null, the condition never passes.
        /// </summary>
        public IEntityCondition Conditions { get; set; }
        public bool CheckTeammates { get; set; }

        public override bool IsFulfilledBy(ActivityParameters activityParameters)
        {
            Entity entity = activityParameters.Source;

            List<KeyValuePair<Entity, SlotsComponent>> agentStashInventories = new List<KeyValuePair<Entity, SlotsComponent>>();
            if (CheckTeammates)
            {
                // Widens the search beyond the source's own slots to the inventories the helper
                // returns, each paired with its owning entity.
                agentStashInventories = entity.GetMercenaryAndGlobalStashInventories(activityParameters.EntitySystem);
            }
            else
            {
                // A source without a SlotsComponent leaves the list empty, and the method then
                // returns false.
                if (entity.TryGetComponent(out SlotsComponent slotsData))
                {
                    agentStashInventories.Add(new KeyValuePair<Entity, SlotsComponent>(entity,slotsData));
                }
            }
            
            foreach (var agentStashInventory in agentStashInventories)
            {
                foreach (var slot in agentStashInventory.Value.Slots)
                {
                    // Iterates over a copy of the slot's items, so changes to that collection
                    // during evaluation do not disturb the loop.
                    foreach (var itemInInventory in slot.Value.Items.ToList())
                    {
                        var entityCalculationParameters = new EntityCalculationParameters(itemInInventory,activityParameters);
                        if (Conditions != null && Conditions.IsFulfilledBy(entityCalculationParameters))
                        {
                            // The first item that meets the nested condition ends the whole
                            // search.
                            return true;
                        }
                    }
                }
            }
            return false;
        }
    }
}
