/*
 * A visualization-only result. It keeps the target entity and, when visualized, returns the
 * factory's weapon-anchor update item for it. It overrides no state-change method.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
	public class UpdateWeaponAnchorCalculationResult : ACalculationResult
	{
		public UpdateWeaponAnchorCalculationResult( Entity target ) : base( target ) {}

		public override IVisualizationItem CreateVisualizationItem( IVisualizationItemFactory visualizationItemFactory )
		{
			return visualizationItemFactory.UpdateWeaponAnchorsVisualizationItem( Target );
		}
	}
}
