/*
 * Turns the entity's currently selected item into a spawn-from-inventory result at the target
 * position. The result carries the trigger activity context and the flag true.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
	/// <summary>
	/// Spawns the item the executing agent currently has already equipped
	/// </summary>
	public class SpawnEquippedItemCalculation : ASharedEntityCalculation
	{
		[UsedImplicitly]
		public SpawnEquippedItemCalculation()
		{
		}

		protected override ICalculationResult GenerateCalculationResult(ICalculationParameters calculationParameters, Entity entity)
		{
			var weaponItem = calculationParameters.GameworldInstance.MetaSystemsContext.EquipmentSystem.GetCurrentSelectedItem(entity);

			// An entity with no selected item produces no result at all (null).
			if (weaponItem == null)
			{
				return null;
			}

			return new SpawnItemFromInventoryCalculationResult(weaponItem, calculationParameters.TargetPosition, calculationParameters.SourceWorkspace.TriggerActivityContext, true);
		}
	}
}
