/*
 * Creates a VisualizeNoiseCalculationResult for the given entity, carrying the calculation's
 * target position and the configured Prefab string. This calculation only passes these values
 * along, and the noise display comes from that result type.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
	public class VisualizeNoiseCalculation : ASharedEntityCalculation
	{
		public string Prefab { get; set; }

		[UsedImplicitly]
		public VisualizeNoiseCalculation() {}

		protected override ICalculationResult GenerateCalculationResult( ICalculationParameters calculationParameters, Entity entity )
		{
			return new VisualizeNoiseCalculationResult( entity, calculationParameters.TargetPosition, Prefab );
		}
	}
}
