/*
 * Prefab tile highlighter whose highlighting is required exactly when the active entity currently
 * holds an entity.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using RENSAREN.Client.Selection;
using RENSAREN.Client.Visualization.Camera;
using RENSAREN.Core.Compatibility.Math;

namespace RENSAREN.Client.Visualization.Picker {
	public class ActiveEntityTileHighlighter : PrefabTileHighlighter {

		public ActiveEntityTileHighlighter(
			TileHighlighterSetup tileHighlighterSetup,
			IPrefabFactory prefabFactory,
			IGridCoordinateMapper coordinateMapper,
			ICameraWrapper cameraWrapper) 
			: base(tileHighlighterSetup, prefabFactory, coordinateMapper, cameraWrapper) {
		}

		/// <summary>
		/// The tile coordinate is ignored; only the presence of an entity decides.
		/// </summary>
		public override bool IsHighlightingRequired(IntVector2D tileCoordinate, IActiveEntity activeEntity) {
			return activeEntity.Entity != null;
		}
	}
}
