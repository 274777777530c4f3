using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    /// <summary>
    /// Push camera snapshot calculation result.
    /// </summary>
    public class PushCameraSnapshotCalculationResult : ACalculationResult
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PushCameraSnapshotCalculationResult"/> class.
        /// </summary>
        public PushCameraSnapshotCalculationResult(Entity target) : base(target)
        {
        }

        /// <summary>
        /// Creates the visualization item.
        /// </summary>
        /// <returns>
        /// A visualization item based on this calculation result.
        /// </returns>
        public override IVisualizationItem CreateVisualizationItem(IVisualizationItemFactory visualizationItemFactory)
        {
            // The camera snapshot needs no target data. Target is kept only to satisfy the base
            // result.
            return visualizationItemFactory.CreatePushCameraSnapshotVisualizationItem();
        }
    }
}
