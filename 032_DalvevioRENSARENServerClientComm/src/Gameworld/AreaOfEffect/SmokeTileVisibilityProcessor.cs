/*
 * Passes the visibility tile through unchanged, so smoke visibility tiles are used exactly as
 * instantiated from the template.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.AreaOfEffect
{
    public class SmokeTileVisibilityProcessor : ITileVisibilityProcessor
    {
        public VisibilityTile Process(IGameworldInstance gameworld, Entity sourceEntity, VisibilityTile tile)
        {
            return tile;
        }
    }
}
