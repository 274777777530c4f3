/*
 * Queues a WalkToPositionResult that moves the source along the workspace's MovementPath. The
 * result also carries the whole activity context and the AtTheEndMoveIntoCover flag, which
 * defaults to true.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations
{
	public class SourceWalksToTargetPositionCalculation : ASourceCalculation
	{
		public bool AtTheEndMoveIntoCover { get; set; } = true;

		[UsedImplicitly]
		public SourceWalksToTargetPositionCalculation()
		{
		}

		public override void ApplyTo(ActivityParameters activityContext)
		{
			var walkToPosition = new WalkToPositionResult(activityContext.Source, activityContext.SourceWorkspace.MovementPath, activityContext, AtTheEndMoveIntoCover);
			activityContext.ResultBuilder.AddSourceResult(walkToPosition);
		}
	}
}
