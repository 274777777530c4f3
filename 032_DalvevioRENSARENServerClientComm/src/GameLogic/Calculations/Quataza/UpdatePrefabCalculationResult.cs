/*
 * A visualization-only result. It holds the target from the base constructor and returns the
 * factory's update-prefab item for it, overriding no state-change method.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
	public class UpdatePrefabCalculationResult : ACalculationResult
	{
		public UpdatePrefabCalculationResult( Entity target ) : base( target ) {}

		public override IVisualizationItem CreateVisualizationItem( IVisualizationItemFactory visualizationItemFactory )
		{
			return visualizationItemFactory.CreateUpdatePrefabVisualizationItem( Target );
		}
	}
}
