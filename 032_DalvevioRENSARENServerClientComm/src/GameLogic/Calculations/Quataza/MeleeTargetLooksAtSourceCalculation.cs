/*
 * Adds to the result builder, under the calculation's target, a
 * MeleeTargetLooksAtSourceCalculationResult. The result holds that target together with the full
 * entity calculation parameters.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
	public class MeleeTargetLooksAtSourceCalculation : AnEntityCalculation
	{
		[UsedImplicitly]
		public MeleeTargetLooksAtSourceCalculation()
		{
		}

		public override void ApplyTo(EntityCalculationParameters entityCalculationParameters)
		{
			entityCalculationParameters.ResultBuilder.AddEntityResult(entityCalculationParameters.Target, new MeleeTargetLooksAtSourceCalculationResult(entityCalculationParameters.Target, entityCalculationParameters));
		}
	}
}
