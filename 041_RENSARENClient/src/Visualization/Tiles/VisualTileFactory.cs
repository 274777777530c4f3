/*
 * Builds one visual tile per grid position. It instantiates the configured prefab through the
 * prefab factory, places it at the world position the map representation gives for that cell, and
 * wraps it in a VisualTile.
 */
using RENSAREN.Client.Interfaces.Visualization.Picker;
using RENSAREN.Client.Interfaces.Visualization.Tiles;
using RENSAREN.Core.Compatibility.Coverage;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Map;
using RENSAREN.UnityCommons.Interfaces.Visualization;

namespace RENSAREN.Client.Visualization.Tiles {
    [IgnoreForCoverage]
    public class VisualTileFactory : IVisualTileFactory {
        private readonly string mPrefabPath;
        private readonly IPrefabFactory mPrefabFactory;
        private readonly IMapRepresentation mMapRepresentation;

        public VisualTileFactory(string prefabPath, IPrefabFactory prefabFactory, IMapRepresentation mapRepresentation) {
            mPrefabPath = prefabPath;
            mPrefabFactory = prefabFactory;
            mMapRepresentation = mapRepresentation;
        }

        public IVisualTile Create(IntVector2D position) {
            var tile = mPrefabFactory.CreateGameObjectFromPrefab(mPrefabPath);

            // The map's world position is converted to a Unity Vector3 before it is assigned to
            // the transform.
            tile.transform.position = mMapRepresentation.GetWorldPosition(position).ToVector3();

            return new VisualTile(tile);
        }
    }
}
