/*
 * Creates an IFoVPlaceholder for an integer grid position.
 */
using RENSAREN.Core.Compatibility.Math;

namespace RENSAREN.Client.Visualization
{
    public interface IFoVPlaceholderFactory
    {
        IFoVPlaceholder Create(IntVector2D position);
    }
}
