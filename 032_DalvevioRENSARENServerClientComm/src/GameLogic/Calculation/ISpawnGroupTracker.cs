/*
 * Declares one contract for recording which entities were produced for a given spawn group,
 * leaving the recording method to implementations.
 */
using System.Collections.Generic;

using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Turnbased;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculation
{
    public interface ISpawnGroupTracker
    {
        void Track(SpawnGroup spawnGroup, IEnumerable<Entity> spawnedEntities);
    }
}
