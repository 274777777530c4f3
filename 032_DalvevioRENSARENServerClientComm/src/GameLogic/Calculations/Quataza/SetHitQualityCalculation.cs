/*
 * Writes the configured HitQuality into the source workspace's TargetPositionHitQuality when
 * applied. It creates no calculation result and only changes the workspace.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map.Trajectory;


namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
	public class SetHitQualityCalculation : ASourceCalculation
	{
		public HitQuality HitQuality { get; set; }

		public override void ApplyTo(ActivityParameters activityParameters)
		{
			activityParameters.SourceWorkspace.TargetPositionHitQuality = HitQuality;
		}
	}
}
