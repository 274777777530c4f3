/*
 * Passes when, for any target, the item that target currently has selected would fit in one of the
 * source's inventory slots. The inventory system ranks the source's slots for that item, and
 * DoesItemFitInInventory tests each ranked slot until one fits.
 */
using System.Linq;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.Items;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions.Jan
{
    public class TargetWeaponFitsInSourceInventoryCondition : ASourceCondition
    {
        [UsedImplicitly]
        public TargetWeaponFitsInSourceInventoryCondition()
        {
        }

        public override bool IsFulfilledBy(ActivityParameters context)
        {
            return context.TargetWorkspaces.Any(p =>
            {
                CurrentSelectedItemComponent currentItemComponent = p.Key.GetComponent<CurrentSelectedItemComponent>();
                // A target with no selection component or an empty selection is skipped, not
                // treated as a failure of the whole check.
                if (currentItemComponent == null || currentItemComponent.Entity == null)
                {
                    return false;
                }

                var inventorySystem = context.GameworldInstance.MetaSystemsContext.InventorySystem;

                SlotsComponent slotsComponent = context.Source.GetComponent<SlotsComponent>();

                // Each returned key is looked up in the source's Slots dictionary, whose indexer
                // throws KeyNotFoundException for a key that is missing there.
                var slots = inventorySystem.GetSlotsOrderedByPriority(currentItemComponent.Entity, slotsComponent);

                foreach (var slotAndPriority in slots)
                {
                    var slot = slotsComponent.Slots[slotAndPriority.Key];

                    // The first fitting slot ends the search; the priority order decides which
                    // slot is tried first, not the result.
                    if (inventorySystem.DoesItemFitInInventory(slot, currentItemComponent.Entity))
                    {
                        return true;
                    }
                }

                return false;
            });
        }
    }
}
