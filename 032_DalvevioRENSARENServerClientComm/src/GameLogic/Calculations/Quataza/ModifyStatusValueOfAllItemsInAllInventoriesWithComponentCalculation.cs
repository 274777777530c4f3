/*
 * For each entity, creates a result that changes status value StatusValueId by Delta on inventory
 * items that carry that status value and a component of type T. CheckTeammates widens the search
 * from the entity's own slots to mercenary and global stash inventories.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using RENSAREN.Core.Compatibility.Components;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
	public class ModifyStatusValueOfAllItemsInAllInventoriesWithComponentCalculation<T> : ASharedEntityCalculation
		where T : IComponent
	{
		public float Delta { get; set; }
		public int StatusValueId { get; set; }
		public bool CheckTeammates { get; set; }

		protected override ICalculationResult GenerateCalculationResult(ICalculationParameters parameters, Entity entity)
		{
			return new ModifyStatusValueOfAllItemsInAllInventoriesWithComponentCalculationResult<T>(entity, StatusValueId, Delta, CheckTeammates);
		}
	}
}
