/*
 * Declares a factory that builds the visualization data for a spawned character from three inputs:
 * the game world instance, the spawned entity and the direction it should face.
 */
using RENSAREN.Core.Compatibility.Math;

using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.VisualizationEvents;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations
{
    public interface ICharacterSpawnVisualizationEventFactory
    {
        CharacterSpawnVisualizationData CreateData(
            IGameworldInstance gameworld,
            Entity spawnedEntity,
            IntVector2D viewDirection);
    }
}
