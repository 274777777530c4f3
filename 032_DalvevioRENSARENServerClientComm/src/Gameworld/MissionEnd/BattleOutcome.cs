/*
 * Result of a battle; the zero value Undefined is neither Victory nor Defeat.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.MissionEnd
{
    public enum BattleOutcome
    {
        Undefined = 0,
        Victory = 1,
        Defeat = 2,
    }
}
