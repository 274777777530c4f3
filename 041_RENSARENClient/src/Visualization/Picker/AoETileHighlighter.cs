/*
 * Prefab tile highlighter that requires highlighting only where the inherited
 * AoESkillWasSuccessful check passes for the tile and active entity.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using RENSAREN.Client.Selection;
using RENSAREN.Client.Visualization.Camera;

namespace RENSAREN.Client.Visualization.Picker {
	public class AoETileHighlighter : PrefabTileHighlighter {
		public AoETileHighlighter(
			TileHighlighterSetup tileHighlighterSetup,
			IPrefabFactory prefabFactory,
			IGridCoordinateMapper coordinateMapper,
			ICameraWrapper cameraWrapper) 
			: base(tileHighlighterSetup, prefabFactory, coordinateMapper, cameraWrapper) {
		}

		/// <summary>
		/// Delegates entirely to the base-class check, passing the tile and active entity through
		/// unchanged.
		/// </summary>
		public override bool IsHighlightingRequired(Core.Compatibility.Math.IntVector2D tileCoordinate, IActiveEntity activeEntity) {
			return AoESkillWasSuccessful(tileCoordinate, activeEntity);
		}
	}
}
