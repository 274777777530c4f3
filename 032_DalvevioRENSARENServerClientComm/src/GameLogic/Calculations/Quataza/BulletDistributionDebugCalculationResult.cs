/*
 * A debug-only result that changes no game state. It only asks the visualization factory for a
 * bullet simulation marker at the stored cell, in the given color and marker type.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using RENSAREN.Core.Compatibility;
using RENSAREN.Core.Compatibility.Math;
using Dalvevio.Unity.Implementations.Debugging;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    public class BulletDistributionDebugCalculationResult : ACalculationResult
    {
        private readonly IntVector2D mTargetPosition;
        private readonly Color mColor;
		private readonly MarkerType mMarkerType;

        public BulletDistributionDebugCalculationResult(Entity target, IntVector2D targetPosition, Color color, MarkerType markerType) : base(target)
        {
            mTargetPosition = targetPosition;
            mColor = color;
			mMarkerType = markerType;
        }

        public override IVisualizationItem CreateVisualizationItem(IVisualizationItemFactory visualizationItemFactory)
        {
            // The target passed to the base class plays no part in the marker; only cell, color
            // and marker type are used.
            return visualizationItemFactory.CreateBulletSimulationVisualization(mTargetPosition, mColor, mMarkerType);
        }
    }
}
