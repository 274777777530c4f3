/*
 * Raises every concealment link on a smoke occupation tile by the terrain height of the cell the
 * source entity stands on. For example, a height of 2 turns a link height of 1.5 into 3.5. The
 * tile passed in is changed and returned.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.AreaOfEffect
{
    public class SmokeTileOccupationProcessor : ITileOccupationProcessor
    {
        public OccupationTile Process(IGameworldInstance gameworld, Entity sourceEntity, OccupationTile tile)
        {
            IRuntimeGrid runtimeGrid = gameworld.RuntimeGrid;

            var position = sourceEntity.GetAgentGridPosition();
            float entityHeight = runtimeGrid[position].Height;

            foreach (var link in tile.Links)
            {
                link.ConcealmentHeight += entityHeight;
            }

            return tile;
        }
    }
}
