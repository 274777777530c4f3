/*
 * Two integer lifetime counters for one tile. They are stored as values in the ActiveEffectTiles
 * dictionaries.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    public class TileEffect
    {
        public int LifeTime { get; set; }
        public int CurrentLifeTime { get; set; }
    }
}
