/*
 * Runs each listed entity calculation in order with the activity's source as target. All of them
 * share one EntityCalculationParameters, so values one writes into it are seen by later ones. An
 * empty list does nothing.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations
{
	public class SourceAsTargetCalculation: ASourceCalculation
	{
		public List<IEntityCalculation> Calculations { get; set; } = new List<IEntityCalculation>();

		[UsedImplicitly]
		public SourceAsTargetCalculation()
		{ }

		public override void ApplyTo(ActivityParameters activityContext)
		{
			var entityCalculationParameters = new EntityCalculationParameters(activityContext.Source, activityContext);

			foreach(var calculation in Calculations)
			{
				calculation.ApplyTo(entityCalculationParameters);
			}
		}
	}
}
