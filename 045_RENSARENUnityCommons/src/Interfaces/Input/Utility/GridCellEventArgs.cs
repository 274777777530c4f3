/*
 * Event arguments carrying the integer grid position of a cell, set once at construction.
 */
using System;
using RENSAREN.Core.Compability.Interfaces.Math;

namespace RENSAREN.UnityCommons.Interfaces.Input.Utility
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
