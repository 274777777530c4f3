/*
 * Base cell contract: an integer grid Position plus an int Key.
 */
using RENSAREN.Core.Compability.Interfaces.Math;

namespace RENSAREN.Core.Compability.Interfaces.Gameplay.Levelrepresentation
{
    public interface IGridCell
    {
        IntVector2D Position { get; }
        int Key { get; }
    }
}
