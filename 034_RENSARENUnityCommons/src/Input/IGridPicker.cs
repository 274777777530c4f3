/*
 * Picks on the grid at a 2D position.
 */
using RENSAREN.Core.Compatibility.Math;

namespace RENSAREN.UnityCommons.Input {
    public interface IGridPicker {
        void PickAt(Vector2D position);
    }
}
