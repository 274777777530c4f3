/*
 * Files a StealthKillMoveTargetToSourceCalculationResult under the target, passing the full
 * calculation parameters so the result can check the stealth kill flag and read the source
 * position when applied.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
	public class StealthKillMoveTargetToSourceCalculation : Gameworld.AnEntityCalculation
	{
		[UsedImplicitly]
		public StealthKillMoveTargetToSourceCalculation()
		{
		}

		public override void ApplyTo( Gameworld.EntityCalculationParameters entityCalculationParameters )
		{
			entityCalculationParameters.ResultBuilder.AddEntityResult( entityCalculationParameters.Target, new StealthKillMoveTargetToSourceCalculationResult( entityCalculationParameters.Target, entityCalculationParameters ) );
		}
	}
}
