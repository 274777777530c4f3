/*
 * Turns the target-selection entity toward the source. It builds a LookAtPositionCalculationResult
 * aimed at the source's grid position and files it as an entity result for that entity, not as a
 * source result.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
	public class TargetLookAtSourceSourceCalculation : ASourceCalculation
	{
		public TargetLookAtSourceSourceCalculation() {}
		public override void ApplyTo( ActivityParameters activityContext )
		{
			LookAtPositionCalculationResult result =
				new LookAtPositionCalculationResult( activityContext.EntityForTargetSelection,
				                                     activityContext.Source.GetAgentGridPosition(),
				                                     false );
			activityContext.ResultBuilder.AddEntityResult( activityContext.EntityForTargetSelection, result );
		}
	}
}
