/*
 * Paints one contour shape, chosen by index, at a grid position with a height offset and a color.
 */
using RENSAREN.Core.Compatibility;
using RENSAREN.Core.Compatibility.Math;
namespace RENSAREN.Client.Visualization.Picker.MarchingSquares
{
    public interface IContourPainter
    {
        void Paint(Vector2D gridPosition, int shapeIndex, float heightOffset, Color color);

        void Clear();
    }
}
