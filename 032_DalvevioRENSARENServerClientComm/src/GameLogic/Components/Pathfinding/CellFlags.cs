/*
 * Bit flags for cells under enemy perception; 1 and 2 combine to 3 with bitwise OR, and 0 means
 * neither flag is set.
 */
using System;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.Pathfinding
{
    [Flags]
    public enum CellFlags
    {
        ENEMY_PERCEPTION = 1 << 0,
        ENEMY_CONCEALED_PERCEPTION = 1 << 1
    }
}
