/*
 * Holds the current contour painter, which can be swapped by path or reset to the default.
 */
namespace RENSAREN.Client.Interfaces.Visualization.Picker.MarchingSquares
{
    public interface IOutlinePainterRepository
    {
        IContourPainter CurrentPainter { get; }
        void SetPainter(string path);
        void SetDefaultPainter();
    }
}
