/*
 * Configurable calculation that, for a target with a status value container, queues a
 * StatusValueCounterCalculationResult carrying these settings, the random number generator and the
 * source; the counting itself is done by that result.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Parts;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityCalculations {
	public class StatusValueCounterCalculation : AnEntityCalculation
	{
		[UsedImplicitly]
		public StatusValueCounterCalculation()
		{
		}

		public StatusValueBehaviour Behaviour { get; set; }

		public ICalculationValue<int> StatusValue { get; set; }

		public ICalculationValue<float> TargetValue { get; set; }

		public ICalculationValue<float> ValueStep { get; set; }

		public ICalculationValue<int> ActivityId { get; set; }

		public bool Repeatable { get; set; }

		public override void ApplyTo(EntityCalculationParameters parameters)
		{
			var entitySystem = parameters.EntitySystem;
			var target = parameters.Target;

			var statusValues = entitySystem.GetComponent<StatusValueContainer>(target);

			// A target whose container lookup yields null gets no result.
			if (statusValues == null)
				return;

			// The ICalculationValue settings are handed over as objects, not evaluated here, so
			// the result resolves their values.
			parameters.ResultBuilder.AddEntityResult(target, new StatusValueCounterCalculationResult(target, this.Behaviour, this.StatusValue, this.TargetValue, this.ValueStep, this.ActivityId, parameters.RandomNumberGenerator, parameters.Source, this.Repeatable));
		}

		public enum StatusValueBehaviour
		{
			AddIfNotExists,
			IgnoreIfNotExists
		}
	}
}
