/*
 * Draws one contour piece at a grid position, chosen by a shape index, and Clear removes what was
 * drawn.
 */
using RENSAREN.Core.Compability.Interfaces.Math;

namespace RENSAREN.Client.Interfaces.Visualization.Picker.MarchingSquares
{
    public interface IContourPainter
    {
        void Paint(Vector2D gridPosition, int shapeIndex);
        void Clear();
    }
}
