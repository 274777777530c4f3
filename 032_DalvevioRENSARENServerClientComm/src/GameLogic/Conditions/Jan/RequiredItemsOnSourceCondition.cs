/*
 * Checks that the source entity holds one unit for each template id in Items, reserving units as
 * it goes so that a repeated id needs a separate unit. On success the reservations are appended to
 * the source workspace's RequiredItems. HasItem scans the source's slots for a matching
 * TemplateReferenceComponent and records each reservation in mUsedItems. IsFulfilledBy clears
 * mUsedItems at the start of every evaluation.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.Items;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Components;
using System.Collections.Generic;
using System.Linq;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions.Jan
{
    public class RequiredItemsOnSourceCondition : ASourceCondition, IBaseCondition
    {
        /// <summary>
        /// Reservations of the current evaluation. They are kept on the instance, so the list's
        /// contents belong to the most recent call.
        /// </summary>
        private readonly List<AllocatedItem> mUsedItems = new List<AllocatedItem>();

        /// <summary>
        /// Template ids to find. A duplicate id asks for one more unit.
        /// </summary>
        public List<int> Items { get; set; } = new List<int>();

        [UsedImplicitly]
        public RequiredItemsOnSourceCondition()
        {
        }

        public override bool IsFulfilledBy(ActivityParameters context)
        {
            mUsedItems.Clear();

            foreach (var id in Items)
            {
                if (!HasItem(context.Source, id))
                {
                    // On failure nothing is added to RequiredItems, although mUsedItems keeps the
                    // partial reservations until the next call clears them.
                    return false;
                }
            }

            // Runs only after every id has been found, so the workspace receives either the full
            // set of allocations or none.
            context.SourceWorkspace.RequiredItems.AddMany(mUsedItems);
            return true;
        }

        private bool HasItem(Entity entity, int item)
        {
            if (!entity.TryGetComponent(out SlotsComponent slotsData))
            {
                return false;
            }

            foreach (var slot in slotsData.Slots)
            {
                foreach (var slotItem in slot.Value.Items)
                {
                    if (!slotItem.TryGetComponent(out TemplateReferenceComponent templateReferenceComponent) || templateReferenceComponent.Reference != item)
                    {
                        continue;
                    }

                    // Stackable items can be reserved several times, up to their Quantity.
                    // Example: Items [7, 7] with one stack of id 7 at Quantity 2. The first lookup
                    // creates the allocation with Amount 1, and the second finds the same
                    // allocation and raises it to 2. At Quantity 1 the second lookup cannot raise
                    // it and moves on to the next item.
                    if (slotItem.HasStatusValue(GameLogicIDs.ItemStatusValues.Quantity))
                    {
                        var amount = slotItem.GetStatusValueOrDefault(GameLogicIDs.ItemStatusValues.Quantity);
                        var allocatedItem = mUsedItems.FirstOrDefault(i => i.Item == slotItem);
                        if (allocatedItem == null)
                        {
                            allocatedItem = new AllocatedItem
                            {
                                Owner = entity,
                                Item = slotItem,
                            };
                            mUsedItems.Add(allocatedItem);
                        }

                        if (allocatedItem.Amount + 1 <= amount)
                        {
                            allocatedItem.Amount++;
                            return true;
                        }
                    }
                    else if (!mUsedItems.Any() || mUsedItems.All(i => i.Item != slotItem))
                    {
                        var allocatedItem = new AllocatedItem
                        {
                            Owner = entity,
                            Item = slotItem,
                            Amount = 1,
                        };
                        mUsedItems.Add(allocatedItem);
                        return true;
                    }
                }
            }

            // Reached when no matching item has a free unit left.
            return false;
        }
    }
}
