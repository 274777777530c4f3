/*
 * A visualization-only result. It keeps the target entity from the base constructor and, when
 * visualized, returns the factory's remove-detection-lines item for that target. It overrides no
 * state-change method.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
	public class RemoveDetectionLinesCalculationResult : ACalculationResult
	{
		public RemoveDetectionLinesCalculationResult( Entity target ) : base( target ) {}

		public override IVisualizationItem CreateVisualizationItem( IVisualizationItemFactory visualizationItemFactory )
		{
			return visualizationItemFactory.CreateRemoveDetectionLinesVisualizationItem( Target );
		}
	}
}
