/*
 * Wraps the given entity in an UpdateWeaponAnchorCalculationResult, which only produces a
 * weapon-anchor visualization item for it.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
	public class UpdateWeaponAnchorsCalculation : ASharedEntityCalculation
	{
		protected override ICalculationResult GenerateCalculationResult( ICalculationParameters calculationParameters, Entity entity )
		{
			return new UpdateWeaponAnchorCalculationResult( entity );
		}
	}
}
