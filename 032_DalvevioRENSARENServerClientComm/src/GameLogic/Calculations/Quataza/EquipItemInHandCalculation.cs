/*
 * Builds the equip-in-hand result from the trigger activity's context. It reads the source and
 * target inventory ids and resolves both through the entity system, returning null if either id is
 * absent or unknown. The target becomes the result's Target.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
	public class EquipItemInHandCalculation : ASharedEntityCalculation
	{
		protected override ICalculationResult GenerateCalculationResult(ICalculationParameters calculationParameters, Entity entity)
		{
			int sourceId;
			if (!calculationParameters.SourceWorkspace.TriggerActivityContext.TryGetNumberAsInt(TriggerActivity.ContextEntries.InventorySource, out sourceId))
			{
				return null;
			}

			int targetId;
			if (!calculationParameters.SourceWorkspace.TriggerActivityContext.TryGetNumberAsInt(TriggerActivity.ContextEntries.InventoryTarget, out targetId))
			{
				return null;
			}

			int itemId;
			// The item defaults to the executing entity. It is replaced only when the context
			// holds an item id that the entity system also contains; a missing or stale id
			// silently keeps the default.
			var item = calculationParameters.ExecutingEntity;
			if (calculationParameters.SourceWorkspace.TriggerActivityContext.TryGetNumberAsInt(TriggerActivity.ContextEntries.InventorySourceItem, out itemId) && calculationParameters.EntitySystem.Contains(itemId))
			{
				item = calculationParameters.EntitySystem[itemId];
			}

			Entity source;
			if (!calculationParameters.EntitySystem.TryGet(sourceId, out source))
			{
				return null;
			}

			Entity target;
			if (!calculationParameters.EntitySystem.TryGet(targetId, out target))
			{
				return null;
			}

			return new EquipItemInHandCalculationResult(source, target, item);
		}
	}
}
