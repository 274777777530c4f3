/*
 * Passes when any target has a SlotsComponent with a Body slot that holds at least one item.
 * Targets without slots or without a Body slot are skipped rather than failing the whole check.
 */
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.Items;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions.Jan
{
	public class TargetHasArmorEquippedCondition : ASourceCondition
	{
		public override bool IsFulfilledBy(ActivityParameters context)
		{
			// 2293764 is the armor slot
			return context.TargetWorkspaces.Any(p => p.Key.TryGetComponent(out SlotsComponent slotsComponent) && slotsComponent.Slots.TryGetValue(GameLogicIDs.SlotIdentifiers.Body, out var slot) && slot.Items.Count > 0);
		}
	}
}
