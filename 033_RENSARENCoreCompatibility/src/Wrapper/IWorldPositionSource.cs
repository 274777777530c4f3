/*
 * Supplies a 2D world position as a Vector2D.
 */
namespace RENSAREN.Core.Compatibility.Wrapper
{
    using Math;

    public interface IWorldPositionSource
    {
        Vector2D WorldPosition { get; }
    }
}
