/*
 * Hands the given entity to a SetSpottedFirstEnemyCalculationResult. The entity only becomes the
 * result's target, because that result writes to the environment entity instead.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
	public class SetSpottedFirstEnemyCalculation : ASharedEntityCalculation
	{
		protected override ICalculationResult GenerateCalculationResult( ICalculationParameters calculationParameters, Entity entity )
		{
			return new SetSpottedFirstEnemyCalculationResult(entity);
		}
	}
}
