/*
 * Flags for the actions a turn allows; FullAction sets both bits, giving the value 3.
 */
using System;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld
{
    [Flags]
    public enum GameworldActionType
    {
        NoAction = 0,
        StandardAction = 1,
        MovementAction = 2,
        FullAction = StandardAction | MovementAction
    }
}
