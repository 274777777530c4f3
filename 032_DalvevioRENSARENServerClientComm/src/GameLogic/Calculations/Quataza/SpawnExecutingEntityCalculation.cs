/*
 * Ignores the entity it receives and returns a result that spawns the executing entity from
 * inventory at the target position, using the source workspace's trigger activity context.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
	public class SpawnExecutingEntityCalculation : ASharedEntityCalculation
	{
		/// <summary>
		/// Handed unchanged to the spawn result.
		/// </summary>
		public bool FullStack;

		[UsedImplicitly]
		public SpawnExecutingEntityCalculation()
		{
		}

		protected override ICalculationResult GenerateCalculationResult( ICalculationParameters calculationParameters, Entity entity )
		{
			return new SpawnItemFromInventoryCalculationResult( calculationParameters.ExecutingEntity, calculationParameters.TargetPosition, calculationParameters.SourceWorkspace.TriggerActivityContext, FullStack );
		}
	}
}
