/*
 * Pairs a bonus id with an amount; both fields carry the IgnoreInSavegame attribute.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    public struct PassiveBonus
    {
        [IgnoreInSavegame] public int Id;
        [IgnoreInSavegame] public int Amount;
    }
}
