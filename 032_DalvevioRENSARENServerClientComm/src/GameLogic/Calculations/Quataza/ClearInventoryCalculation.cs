/*
 * Empties an entity's inventory by queuing a DestroyInventoryItemCalculationResult for each item
 * in each slot of its SlotsComponent. Nothing is removed inside the loops. The destruction is left
 * to the queued results, which are returned inside a fresh LogicStateResult.
 */
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.Items;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
	public class ClearInventoryCalculation : ASharedEntityCalculation
	{
		protected override ICalculationResult GenerateCalculationResult(ICalculationParameters parameters, Entity entity)
		{
			return new ClearInventoryCalculationResult(entity);
		}
	}

	public class ClearInventoryCalculationResult : ACalculationResult
	{
		public ClearInventoryCalculationResult(Entity target) : base(target)
		{
		}

		public override LogicStateResult ApplyLogicStateChanges(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
		{
			var result = new LogicStateResult();

			// An entity without a SlotsComponent gets an empty result back, and nothing is queued.
			if (Target.TryGetComponent(out SlotsComponent slotsComponent))
			{
				foreach (var inventorySlot in slotsComponent.Slots)
				{
					if (inventorySlot.Value.Items.Any())
					{
						foreach (var item in inventorySlot.Value.Items)
						{
							result.AddQueued(new DestroyInventoryItemCalculationResult(Target, item, 999));
						}
					}
				}
			}

			return result;
		}
	}
}
