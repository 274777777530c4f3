/*
 * Wraps the given entity in an UpdatePrefabCalculationResult, whose visualization item updates
 * that entity's prefab. No parameters are read and no state changes here.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
	public class UpdatePrefabCalculation : ASharedEntityCalculation
	{
		[UsedImplicitly]
		public UpdatePrefabCalculation() {}

		protected override ICalculationResult GenerateCalculationResult( ICalculationParameters calculationParameters, Entity entity )
		{
			return new UpdatePrefabCalculationResult( entity );
		}
	}
}
