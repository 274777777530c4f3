/*
 * Turns a set of cell positions into the contouring cells used for marching-squares outlines.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons;

namespace RENSAREN.Client.Visualization.Picker.MarchingSquares
{
	public interface IContouringGrid
	{
		IEnumerable<ContouringCell> GetContouringCells(ICellPositionSet cellPositionSet);
	}
}
