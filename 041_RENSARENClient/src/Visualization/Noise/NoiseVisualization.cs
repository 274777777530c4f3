/*
 * Spawns a prefab instance from a shared factory and places it at a world position, converting the
 * engine-neutral Vector3D into a Unity Vector3.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Noise;
using RENSAREN.Client.Visualization.Picker;
using RENSAREN.Core.Compatibility.Math;
using UnityEngine;

namespace RENSAREN.Client.Visualization.Noise {
    public class NoiseVisualization : INoiseVisualization {
        private static PrefabFactory sPrefabFactory = new PrefabFactory("NoiseVisualization");

        public void Create(string prefab, Vector3D position) {
            GameObject gameObject = sPrefabFactory.CreateGameObjectFromPrefab(prefab);
            gameObject.transform.position = new Vector3(position.X, position.Y, position.Z);
        }
    }
}
