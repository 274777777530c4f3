/*
 * Describes a cover by its facing direction, its side direction, a left or right side and the cell
 * cover type.
 */
using RENSAREN.Core.Compability.Interfaces.Gameplay.Levelrepresentation;
using RENSAREN.Core.Compability.Interfaces.Math;

namespace RENSAREN.Client.Interfaces.Visualization.CoverEvaluation
{
    /// <summary>
    /// Holds only two values, so every cover is on either the left or the right side.
    /// </summary>
    public enum CoverSide
    {
        Left,
        Right
    }

    public interface ICoverInformation
    {
        IntVector2D Direction { get; }
        IntVector2D SideDirection { get; }
        CoverSide Side { get; }
        CellCoverType Type { get; }
    }
}
