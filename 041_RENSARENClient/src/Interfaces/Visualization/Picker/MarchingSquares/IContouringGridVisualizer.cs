/*
 * Draws contouring cells with either the default contour or a contour named by string, and Clear
 * removes them.
 */
using System.Collections.Generic;
using RENSAREN.Client.Visualization.Picker.MarchingSquares;

namespace RENSAREN.Client.Interfaces.Visualization.Picker.MarchingSquares
{
    public interface IContouringGridVisualizer
    {
        void VisualizeDefault(IEnumerable<ContouringCell> cells);
        void Visualize(IEnumerable<ContouringCell> cells, string contourName);
        void Clear();
    }
}
