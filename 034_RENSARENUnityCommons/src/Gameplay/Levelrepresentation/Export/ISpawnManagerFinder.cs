/*
 * Finds spawn managers and returns them as an enumerable.
 */
using System.Collections.Generic;

namespace RENSAREN.UnityCommons.Gameplay.Levelrepresentation.Export {
    public interface ISpawnManagerFinder {
        IEnumerable<ISpawnManager> Find();
    }
}
