/*
 * Renders a sequence of contouring cells at one height offset and color, and clears them.
 */
using RENSAREN.Core.Compatibility;
using System.Collections.Generic;

namespace RENSAREN.Client.Visualization.Picker.MarchingSquares
{
    public interface IContouringGridVisualizer
    {
        void Visualize(IEnumerable<ContouringCell> cells, float heightOffset, Color color);

        void Clear();
    }
}
