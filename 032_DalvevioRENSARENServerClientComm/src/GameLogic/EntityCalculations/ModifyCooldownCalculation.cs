/*
 * Configurable calculation that queues a cooldown change of Rounds for the calculation target; the
 * change itself happens later, when the queued result is applied.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityCalculations {
	public class ModifyCooldownCalculation : AnEntityCalculation
	{
		[UsedImplicitly]
		public ModifyCooldownCalculation()
		{
		}

		public int Rounds { get; set; }

		public override void ApplyTo(EntityCalculationParameters parameters)
		{
			parameters.ResultBuilder.AddEntityResult(parameters.Target, new ModifyCooldownCalcualtionResult(parameters.Target, this.Rounds));
		}
	}
}
