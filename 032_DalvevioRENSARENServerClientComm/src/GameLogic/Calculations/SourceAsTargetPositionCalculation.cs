/*
 * Aims the activity at the source's own grid cell by overwriting TargetPosition, so calculations
 * run after this one target where the source stands.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations
{
	public class SourceAsTargetPositionCalculation: ASourceCalculation
	{
		[UsedImplicitly]
		public SourceAsTargetPositionCalculation()
		{ }

		public override void ApplyTo(ActivityParameters activityContext)
		{
			activityContext.TargetPosition = activityContext.Source.GetAgentGridPosition();
		}
	}
}
