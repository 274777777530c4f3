using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map.Trajectory;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
	/// <summary>
	/// Searches for a trajectory to the target tile whose reach is limited by the executing
	/// entity's throw range, and stores it in the workspace.
	/// </summary>
	public class TrajectoryCalculation : ASourceCalculation
	{
		public bool UseOriginalTargetPosition { get; set; }

		public override void ApplyTo( ActivityParameters context )
		{
			// Picks the original target position over the current one when the flag is set.
			IntVector2D targetPosition = UseOriginalTargetPosition ? context.OriginalTargetPosition : context.TargetPosition;

			// the length of the trajectory is limited by the executing item's throw range
			// Make sure we always return a number, as the iteration to find the trajectory might be pretty heavy
			int magicStrength = (int)context.ExecutingEntity.GetStatusValueOrDefault( GameLogicIDs.ItemStatusValues.ThrowRange, 0f );

			// The target position is used as an index into the runtime grid without a bounds check
			// here.
			var trajectoryResult =
				Gameworld.Map.Trajectory.Trajectory.FindValidTrajectory(
					context.GameworldInstance,
					context.GameworldInstance.RuntimeGrid[ targetPosition ],
					magicStrength,
					context.Source,
					context.SourceWorkspace.ModifiedSourcePosition );

			context.SourceWorkspace.TrajectoryResult = trajectoryResult;
		}
	}
}
