/*
 * Pairs a world map graph node with the level name of a battle fought there.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.NodeGraph;

namespace Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.WorldMapHints
{
    public class WorldMapBattleHint
    {
        public IGraphNode Node { get; set; }
        public string Map { get; set; }
    }
}
