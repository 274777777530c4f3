/*
 * Creates a concrete GameworldInstance, not the interface, from the meta-system context, level
 * data, a random number generator, an entity factory and an environment entity; obtained through
 * IGameworldFactoryManager.CreateFactory.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Systems;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld
{
    public interface IGameworldInstanceFactory
    {
        GameworldInstance CreateGameworldInstance( MetaSystemsContext systemsContext, ILevelData levelData, IRandomNumberGenerator randomNumberGenerator, IEntityFactory entityFactory, Entity environmentEntity );
    }
}
