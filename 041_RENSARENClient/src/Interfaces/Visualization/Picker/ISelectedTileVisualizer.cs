/*
 * Marks one selected grid tile, and Clear removes the mark.
 */
using RENSAREN.Core.Compability.Interfaces.Math;

namespace RENSAREN.Client.Interfaces.Visualization.Picker
{
    public interface ISelectedTileVisualizer
    {
        void ShowSelectionAt(IntVector2D selectedTilePosition);
        void Clear();
    }
}
