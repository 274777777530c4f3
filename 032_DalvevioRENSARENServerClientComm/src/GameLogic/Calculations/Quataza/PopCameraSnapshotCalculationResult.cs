/*
 * Carries the pop-camera snapshot settings of one run from the calculation to the visualization
 * side. The constructor stores four values: the ignore flag, the move/zoom/rotation config the
 * calculation resolved, the interruptable flag and the early-exit distance.
 * CreateVisualizationItem passes all four to the factory unchanged.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Camera;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
	public class PopCameraSnapshotCalculationResult : ACalculationResult
	{
		private readonly bool mIgnoreSnapshot;
		private readonly PopCameraSnapshotConfig mSnapshotConfig;
		private readonly bool mIsInterruptable;
		private readonly float mEarlyExitDistance;

		public PopCameraSnapshotCalculationResult( Entity target, bool ignoreSnapshot, PopCameraSnapshotConfig snapshotConfig, bool isInterruptable, float earlyExitDistance ) : base( target )
		{
			mIgnoreSnapshot = ignoreSnapshot;
			// Holds the copy the calculation made for this run, which later runs do not change.
			mSnapshotConfig = snapshotConfig;
			mIsInterruptable = isInterruptable;
			mEarlyExitDistance = earlyExitDistance;
		}

		public override IVisualizationItem CreateVisualizationItem( IVisualizationItemFactory visualizationItemFactory )
		{
			// This result overrides no state-change method, so its effect here is the item the
			// factory builds from these stored values.
			return visualizationItemFactory.CreatePopCameraSnapshotVisualizationItem( mIgnoreSnapshot, mSnapshotConfig, mIsInterruptable, mEarlyExitDistance );
		}
	}
}
