/*
 * Creates the simulation for a gameworld instance from the instance itself, level data and a
 * random number generator.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.CommandProcessing;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld
{
    public interface ISimulationFactory
    {
        ISimulation CreateSimulation( IGameworldInstance gameworldInstance, ILevelData levelData, IRandomNumberGenerator randomNumberGenerator );
    }
}
