/*
 * Notified with the spawn group's SerializableData when a spawn group has died.
 */
using static Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Turnbased.SpawnGroup;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld
{
    public interface ISpawnGroupDeathListener
    {
        void OnSpawnGroupDied( SerializableData spawnGroup );
    }
}
