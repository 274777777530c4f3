/*
 * Supplies the rule for marking sprint-only tiles, leaving marker creation to
 * PrefabTileHighlighter.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using RENSAREN.Client.Selection;
using RENSAREN.Client.Visualization.Agents;
using RENSAREN.Client.Visualization.Camera;
using RENSAREN.Core.Compatibility.Coverage;
using RENSAREN.Core.Compatibility.Math;
using RENSAREN.UnityCommons.Utilities;

namespace RENSAREN.Client.Visualization.Picker
{
    public class SprintableTileHighlighter : PrefabTileHighlighter
    {
        public SprintableTileHighlighter(TileHighlighterSetup tileHighlighterSetup, IPrefabFactory prefabFactory, IGridCoordinateMapper coordinateMapper, ICameraWrapper cameraWrapper)
            : base(tileHighlighterSetup, prefabFactory, coordinateMapper, cameraWrapper)
        {
        }

        public override bool IsHighlightingRequired(IntVector2D tileCoordinate, IActiveEntity activeEntity)
        {
            // While an area-of-effect or position skill is active, no sprint marker is shown.
            // Otherwise a tile qualifies only if it is in sprint range but not in walk range, so a
            // tile in both ranges gets no marker.
            if (activeEntity.ActiveSkill.IsAoESkill || activeEntity.ActiveSkill.IsPositionSkill)
                return false;

            return !activeEntity.ReachableRanges.WalkRange.Contains(tileCoordinate) && activeEntity.ReachableRanges.SprintRange.Contains(tileCoordinate);
        }
    }
}
