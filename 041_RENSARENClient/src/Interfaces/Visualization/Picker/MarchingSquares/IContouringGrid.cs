/*
 * Turns a cell position set into the contouring cells that are used to draw its outline.
 */
using System.Collections.Generic;
using RENSAREN.Client.Visualization.Picker.MarchingSquares;

using RENSAREN.ServerClientCommons.Interfaces;

namespace RENSAREN.Client.Interfaces.Visualization.Picker.MarchingSquares
{
    public interface IContouringGrid
    {
        IEnumerable<ContouringCell> GetContouringCells(ICellPositionSet cellPositionSet);
    }
}
