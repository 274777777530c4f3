/*
 * Adds one source result that applies AnimationSpeed to the source entity through a
 * TargetAnimationSpeedCalculationResult; the value is passed on as set, with no range check.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityCalculations;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
	public class SourceAnimationSpeedCalculation : ASourceCalculation
	{
		public float AnimationSpeed { get; set; }

		[UsedImplicitly]
		public SourceAnimationSpeedCalculation()
		{
		}

		public override void ApplyTo( ActivityParameters parameters )
		{
			parameters.ResultBuilder.AddSourceResult( new TargetAnimationSpeedCalculationResult( parameters.Source, AnimationSpeed ) );
		}
	}
}
