/*
 * Takes an OccupationTile along with a gameworld and a source entity, and returns the
 * OccupationTile to use in its place.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.AreaOfEffect
{
    public interface ITileOccupationProcessor
    {
        OccupationTile Process(IGameworldInstance gameworld, Entity sourceEntity, OccupationTile tile);
    }
}
