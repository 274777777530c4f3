/*
 * Serializable two-state flag for a cell: Walkable is 0, NotWalkable is 1.
 */
using System;

namespace RENSAREN.Core.Compability.Interfaces.Gameplay.Levelrepresentation
{
    [Serializable]
    public enum CellWalkableType
    {
        Walkable,
        NotWalkable
    }
}
