/*
 * Serializable cover levels for a cell: NoCover 0, HalfCover 1, FullCover 2.
 */
using System;

namespace RENSAREN.Core.Compability.Interfaces.Gameplay.Levelrepresentation
{
    [System.Serializable]
    public enum CellCoverType
    {
        NoCover,
        HalfCover,
        FullCover
    }
}
