/*
 * Grid picker whose PickAt ignores every click.
 */
using RENSAREN.Core.Compatibility.Math;
using RENSAREN.UnityCommons.Input;

namespace RENSAREN.Client.Visualization.Picker
{
    public class NullGridPicker : IGridPicker
    {
        public void PickAt(Vector2D position)
        {
            //Do nothing
        }
    }
}
