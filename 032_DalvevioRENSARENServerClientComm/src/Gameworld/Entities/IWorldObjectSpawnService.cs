/*
 * Turns a world object definition into an entity, without taking a position or returning a spawn
 * result.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities
{
    public interface IWorldObjectSpawnService
    {
        Entity CreateItemFromWorldObjectDefinition(WorldObjectDefinition definition);
    }
}
