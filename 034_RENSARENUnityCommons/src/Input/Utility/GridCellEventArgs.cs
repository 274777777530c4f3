/*
 * Event data carrying the integer grid coordinate of a cell, fixed at construction.
 */
using System;
using RENSAREN.Core.Compatibility.Math;

namespace RENSAREN.UnityCommons.Input.Utility
{
    public class GridCellEventArgs : EventArgs
    {
        public IntVector2D GridPosition { get; private set; }

        public GridCellEventArgs(IntVector2D gridPosition)
        {
            GridPosition = gridPosition;
        }
    }
}
