/*
 * Writes a fixed trajectory into the source workspace instead of searching for one. It stores a
 * new TrajectoryResult with the configured speed and angle, marked successful, in place of any
 * earlier result.
 */
using Dalvevio.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map.Trajectory;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;
using RENSAREN.Core.Compatibility.Math;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
	public class SetTrajectoryCalculation : ASourceCalculation
	{
		public float Speed { get; set; }
		public float Angle  { get; set; }

		[UsedImplicitly]
		public SetTrajectoryCalculation() {}

		public override void ApplyTo( ActivityParameters activityContext )
		{
			TrajectoryResult trajectoryResult = new TrajectoryResult();
			// The result is marked successful with no check. A Speed or Angle left at its default
			// of 0 is therefore stored as a successful trajectory too.
			trajectoryResult.WasSuccessfull = true;
			trajectoryResult.Speed = Speed;
			trajectoryResult.Angle = Angle;
			activityContext.SourceWorkspace.TrajectoryResult = trajectoryResult;
		}
	}
}
