/*
 * Collects every Spawnmanager component Unity finds in the loaded scenes and returns them as
 * ISpawnManager, in Unity's order.
 */
using System.Collections.Generic;
using UnityEngine;

namespace RENSAREN.UnityCommons.Gameplay.Levelrepresentation.Export
{
    public class DefaultSpawnManagerFinder : ISpawnManagerFinder
    {
        public IEnumerable<ISpawnManager> Find()
        {
            return Object.FindObjectsOfType<global::RENSAREN.UnityCommons.Gameplay.Spawning.Spawnmanager>();
        }
    }
}
