/*
 * Creates a Unity GameObject from the prefab at the given string path.
 */
using UnityEngine;

namespace RENSAREN.Client.Interfaces.Visualization.Picker
{
    public interface IPrefabFactory
    {
        GameObject CreateGameObjectFromPrefab(string prefabPath);
    }
}
