/*
 * Queues the shared carry animator result on the target being picked up, with the source as
 * carrier and the target's own cell as the position, so IsSamePosition reports whether carrier and
 * target stand on one cell.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations {
	public class SetAnimatorPickUpParameterCalculation : AnEntityCalculation {
		public override void ApplyTo(EntityCalculationParameters entityCalculationParameters) {
			entityCalculationParameters.ResultBuilder.AddEntityResult(entityCalculationParameters.Target,
			new SetAnimatorCarryParameterCalculationResult(entityCalculationParameters.Target,
			entityCalculationParameters.Source,
			entityCalculationParameters.Target.GetAgentGridPosition()));
		}
	}
}
