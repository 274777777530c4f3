/*
 * Hands items back from the target to the owners recorded in its original item places. An item
 * owned by the target whose original owner still lists it in a slot is moved to that owner's
 * stage. Other items found in the target's own slots are moved by the inventory system to the
 * recorded slot and index. Ownership changes only after the item is moved or found.
 */
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.Items;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
	public class RestoreOriginalOwnerCalcuationResult : ACalculationResult
	{
		public RestoreOriginalOwnerCalcuationResult(Entity target)
			: base(target)
		{
		}

		public override ControlFlowResult ApplySingleStateChange(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
		{
			// Owners are restored before the base state change runs, so the base step sees the
			// restored owners.
			RestoreOriginalOwners(gameworldInstance);
			return base.ApplySingleStateChange(entitySystem, gameworldInstance);
		}

		private void RestoreOriginalOwners(IGameworldInstance gameworldInstance)
		{
			OriginalItemsOwnerComponent ownerComponent;
			// An entity without a record of original places has nothing to restore.
			if (!Target.TryGetComponent(out ownerComponent))
			{
				return;
			}

			foreach (var kvp in ownerComponent.OriginalItemPlaces)
			{
				OwnerComponent currentOwner;
				if (!kvp.Key.TryGetComponent(out currentOwner))
				{
					continue;
				}

				SlotsComponent targetOriginalSlots;
				if (currentOwner.Owner == Target && kvp.Value.Owner.TryGetComponent(out targetOriginalSlots))
				{
					// If the original owner's slots no longer list the item, it stays with the
					// target unchanged.
					if (!targetOriginalSlots.Slots.Values.Any(s => s.Items.Contains(kvp.Key)))
					{
						continue;
					}
					gameworldInstance.MetaSystemsContext.EntitySystem.MoveToStageOfEntity(kvp.Key, kvp.Value.Owner);
					currentOwner.Owner = kvp.Value.Owner;
				}
				else
				{
					SlotsComponent currentSlots;
					if (!Target.TryGetComponent(out currentSlots))
					{
						continue;
					}

					foreach (Slot slot in currentSlots.Slots.Values)
					{
						if (!slot.Items.Contains(kvp.Key))
						{
							continue;
						}

						// The owner is reassigned only when the inventory move reports success; a
						// failed move leaves the item and its owner as they were.
						if (gameworldInstance.MetaSystemsContext.InventorySystem.MoveItemFromSlotToSlot(kvp.Key, Target, slot, kvp.Value.Owner, kvp.Value.Slot, kvp.Value.SlotIndex))
						{
							currentOwner.Owner = kvp.Value.Owner;
						}
					}
				}
			}
		}
	}
}
