/*
 * Creates game objects from prefab paths and can be cleared.
 */
using UnityEngine;

namespace RENSAREN.Client.Visualization.Picker
{
	public interface IPrefabFactory
	{
		GameObject CreateGameObjectFromPrefab(string prefabPath);
        void Clear();
    }
}
