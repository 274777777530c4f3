/*
 * Creates one item from a template in the target's inventory, with an optional second attempt in
 * another entity's inventory. On success it records the item's slot for a visualization update and
 * can queue equipping and selecting the item. On failure it shows an "inventory full" alert,
 * re-adds any listed required items and breaks control flow.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.Items;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Components;
using RENSAREN.Core.Compatibility.Gameplay.Dialogs.LocalizationManagment;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza {
	public class CreateItemInInventoryCalculationResult : ACalculationResult {
		private readonly bool mAddToNodeInventoryIfFull;
		private readonly int mTemplateId;
		private readonly List<int> mRequiredItems;
        /// <summary>
        /// Set only when an item was created. CreateVisualizationItem returns null while it is
        /// still unset.
        /// </summary>
        private Slot mSlot;
		private readonly bool mEquipInHand;

	    public CreateItemInInventoryCalculationResult(Entity target, int templateId, bool addToNodeInventoryIfFull = false, bool equipInHand = false, List<int> requiredItems = null) : base(target) {
	        mEquipInHand = equipInHand;
	        mTemplateId = templateId;
	        mAddToNodeInventoryIfFull = addToNodeInventoryIfFull;
	        mRequiredItems = requiredItems;
	    }

        public override LogicStateResult ApplyLogicStateChanges(EntitySystem entitySystem, IGameworldInstance gameworldInstance) {
			var intendedTarget = Target;

			// create and add item
			var createAndAddItem = gameworldInstance.MetaSystemsContext.InventorySystem.CreateAndAddItem(mTemplateId, intendedTarget);
			// A null return from CreateAndAddItem is treated as a full inventory. Only then is a
			// fallback tried, and only if the flag was set.
			if (mAddToNodeInventoryIfFull && createAndAddItem == null) {
				// take node inventory
				var nodeInventory = entitySystem.GetEntitiesWithComponent<WorldMapAgentComponent>().FirstOrDefault(p => p.IsAIControlled() == false);
				if (nodeInventory == null) {
					return LogicStateResult.Break;
				}

				intendedTarget = nodeInventory;
				createAndAddItem = gameworldInstance.MetaSystemsContext.InventorySystem.CreateAndAddItem(mTemplateId, intendedTarget);
			}

			var result = new LogicStateResult {
				Result = ControlFlowResult.Continue
			};

		    if (createAndAddItem != null) {
				// The slot is searched in whichever inventory actually received the item, which
				// may be the fallback entity.
				mSlot = gameworldInstance.MetaSystemsContext.InventorySystem.FindSlotOfItem(intendedTarget, createAndAddItem);

				if (mEquipInHand) {
					// Equip and select are queued for Target, to run after this result.
					result.AddQueued(new EquipItemInHandCalculationResult(Target, Target, createAndAddItem));
					result.AddQueued(new SelectItemCalculationResult(Target, createAndAddItem));
				}
			} else {
				gameworldInstance.MetaSystemsContext.DialogueSystem.ShowAlert(gameworldInstance, LocalizationManager.Translate("Misc.InventoryIsFull"));

				// The required items are created in intendedTarget, which after a fallback attempt
				// is the fallback entity, before the break is returned.
				if (mRequiredItems != null) {
					foreach (var itemId in mRequiredItems) {
						gameworldInstance.MetaSystemsContext.InventorySystem.CreateAndAddItem(itemId, intendedTarget);
					}
				}

				result.Result = ControlFlowResult.Break;
			}

		    return result;
		}

        public override IVisualizationItem CreateVisualizationItem(IVisualizationItemFactory visualizationItemFactory)
        {
            // A null return means no inventory-slot update is shown for this result.
            if (mSlot != null)
            {
                return visualizationItemFactory.CreateInventorySlotUpdateVisualizationItem(Target, mSlot);
            }
            return null;
        }
    }
}
