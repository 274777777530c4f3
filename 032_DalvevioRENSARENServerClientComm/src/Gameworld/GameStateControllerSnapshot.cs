/*
 * Settable snapshot data whose Battle part records an enemy entity as an int, a level name and a
 * node id.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld
{
    public class GameStateControllerSnapshot
    {
        public BattleSnapshot Battle { get; set; }

        public class BattleSnapshot
        {
            public int EnemyEntity { get; set; }

            public string Level { get; set; }

            public string NodeId { get; set; }
        }
    }
}
