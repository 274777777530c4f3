using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.Items;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Items;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Components;
using RENSAREN.Core.Compatibility.Gameplay.Dialogs.LocalizationManagment;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions.Jan
{
    public class CanCraftCondition : ASourceCondition, IBaseCondition
    {
        /// <summary>
        /// Allows crafting when the user, or the main character, has at least one free slot. When
        /// both are full, it allows crafting only if one of the required items matches a consumable
        /// already held, because that item would merge.
        /// </summary>
        public override bool IsFulfilledBy(ActivityParameters activityParameters)
        {
            // The user that executes the blueprint 
            var entity = activityParameters.Source;

            // Get the main character
            var entityManager = activityParameters.GameworldInstance.MetaSystemsContext.EntitySystem;
            // The main character is the first world map agent that is not AI-controlled. If there
            // is none, crafting fails.
            var mainUserEntity = entityManager.GetEntitiesWithComponent<WorldMapAgentComponent>().FirstOrDefault((p) => { return !p.IsAIControlled(); });

            if (!entity.TryGetComponent(out SlotsComponent userMutableInventory)) 
                return false;

            if (mainUserEntity == null || !mainUserEntity.TryGetComponent(out SlotsComponent mainCharacterMutableInventory))
                return false;

            int availableUserSlots = 0;
            // First, look at the user's inventory to check whether it can fit the recipe into it.
            foreach (var slot in userMutableInventory.Slots)
            {
                // User slots count only when they accept the first required item; with no required
                // items, a null item is tested.
                if (slot.Value.Condition.IsFulfilledBy(new ItemSlotContext
                {
                    Item = activityParameters.SourceWorkspace.RequiredItems.FirstOrDefault()?.Item,
                    Slot = slot.Value
                }))
                {
                    availableUserSlots += activityParameters.GameworldInstance.MetaSystemsContext.InventorySystem.GetNumberOfFreeSlots(slot.Value);
                }
            }

            // Every free slot of the main character counts, whether or not it accepts the item.
            foreach (var slot in mainCharacterMutableInventory.Slots)
            {
                availableUserSlots += activityParameters.GameworldInstance.MetaSystemsContext.InventorySystem.GetNumberOfFreeSlots(slot.Value);
            }

            if (availableUserSlots > 0)
            {
                return true;
            }


            foreach (var allocatedItem in activityParameters.SourceWorkspace.RequiredItems)
            {
                foreach (var slot in userMutableInventory.Slots)
                {
                    foreach (var item in slot.Value.Items)
                    {
                        // Check whether item has the same type as the allocated item.
                        if (item.GetComponent<TemplateReferenceComponent>()?.Reference ==
                            allocatedItem.Item.GetComponent<TemplateReferenceComponent>()?.Reference)
                        {
                            // Get whether it is a consumable item
                            if ((int) item.GetStatusValueOrDefault(GameLogicIDs.ItemStatusValues.Quantity) != 1)
                                continue;

                            // It's a consumable - since we now know that the inventory is full, we can allow it because it will be merged.
                            return true;
                        }
                    }
                }
            }

            // No, the inventory is full, we can't allow it.
            string failedConditionDetail = LocalizationManager.Translate("Misc.InventoryIsFull");
            // Reached only when every slot is full and no merge applies, so the translated reason
            // is recorded before failing.
            activityParameters.AddFailedConditionDetail(failedConditionDetail, "", 1);
            return false;
        }
    }
}
