/*
 * Wraps the given entity in a RemoveDetectionLinesCalculationResult, which later asks the
 * visualization factory to remove that entity's detection lines. This calculation reads nothing
 * from its parameters.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
	public class RemoveDetectionLinesCalculation : ASharedEntityCalculation
	{
		public RemoveDetectionLinesCalculation() {}

		protected override ICalculationResult GenerateCalculationResult( ICalculationParameters calculationParameters, Entity entity )
		{
			return new RemoveDetectionLinesCalculationResult( entity );
		}
	}
}
