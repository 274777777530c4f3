/*
 * Highlights a tile when the active skill is neither AoE nor position-based and the tile lies in
 * the active entity's walk range. For AoE or position skills it never requires highlighting; the
 * drawing itself comes from PrefabTileHighlighter.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using RENSAREN.Core.Compatibility.Math;
using RENSAREN.Client.Selection;
using RENSAREN.Client.Visualization.Camera;

namespace RENSAREN.Client.Visualization.Picker
{
	public class WalkableTileHighlighter : PrefabTileHighlighter
	{
		public WalkableTileHighlighter(TileHighlighterSetup tileHighlighterSetup, IPrefabFactory prefabFactory, IGridCoordinateMapper coordinateMapper, ICameraWrapper uiCamera)
			: base(tileHighlighterSetup, prefabFactory, coordinateMapper, uiCamera)
		{
		}

		public override bool IsHighlightingRequired(IntVector2D tileCoordinate, IActiveEntity activeEntity)
		{
			if (!activeEntity.ActiveSkill.IsAoESkill && !activeEntity.ActiveSkill.IsPositionSkill)
			{
				return activeEntity.ReachableRanges.WalkRange.Contains(tileCoordinate);
			}
			return false;
		}
	}
}
