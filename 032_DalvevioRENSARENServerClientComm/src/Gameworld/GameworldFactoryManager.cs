/*
 * Chooses the instance factory for a level: world map levels get a MetaGameworldInstanceFactory
 * and all others a GameworldInstanceFactory, each given the same static data.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld
{
    using Metagameplay;

    using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.StaticGameData;
    
    public class GameworldFactoryManager : IGameworldFactoryManager
    {
        public IGameworldInstanceFactory CreateFactory(ILevelData levelData, IStaticData staticData)
        {
            if (levelData.IsWorldMap)
            {
                return new MetaGameworldInstanceFactory(staticData);
            }
            return new GameworldInstanceFactory(staticData);
        }
    }

       
}
