/*
 * Builds a gameworld controller from everything a match needs.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.StaticGameData;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Systems;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Matchmaking;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld
{
    public interface IGameworldControllerFactory
    {
        /// <summary>
        /// Takes the match configuration, static data, the factory manager that yields gameworld
        /// instance factories, the simulation and entity factories, the meta-system context, level
        /// data and the random number generator.
        /// </summary>
        IGameworldController Create( MatchConfiguration matchConfiguration, IStaticData staticData, IGameworldFactoryManager gameworldFactoryManager, ISimulationFactory simulationFactory, IEntityFactory entityFactory, MetaSystemsContext metaSystemsContext, ILevelData levelData, IRandomNumberGenerator randomNumberGenerator );
    }
}
