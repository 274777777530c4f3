/*
 * Produces a gameworld instance factory for a given pair of level data and static data.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.StaticGameData;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld
{
    public interface IGameworldFactoryManager
    {
        IGameworldInstanceFactory CreateFactory( ILevelData levelData, IStaticData staticData );
    }
}
