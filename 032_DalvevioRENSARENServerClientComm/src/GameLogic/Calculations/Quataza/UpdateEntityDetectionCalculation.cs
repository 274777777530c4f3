/*
 * Wraps the given entity in an UpdateEntityDetectionCalculationResult, which recomputes that
 * entity's perception. The calculation reads nothing from its parameters.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
	public class UpdateEntityDetectionCalculation : ASharedEntityCalculation
	{
		[UsedImplicitly]
		public UpdateEntityDetectionCalculation() {}

		protected override ICalculationResult GenerateCalculationResult( ICalculationParameters calculationParameters, Entity entity )
		{
			return new UpdateEntityDetectionCalculationResult( entity );
		}
	}
}
