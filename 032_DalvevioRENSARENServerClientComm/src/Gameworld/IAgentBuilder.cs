/*
 * Fluent builder: each Add method attaches a component to Entity and returns the same builder, so
 * calls can be chained.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld
{
    public interface IAgentBuilder
    {
        Entity Entity { get; }

        IAgentBuilder AddTeamComponent( Team team );
        IAgentBuilder AddCharacterSpawnInfoComponent(SpawnGroupId spawngroupId, CharacterSpawnInfo spawnPointId, string spawnManagerTag);

    }
}
