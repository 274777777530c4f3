/*
 * Something the camera can target, exposing a 2D position.
 */
using RENSAREN.Core.Compability.Interfaces.Math;

namespace RENSAREN.UnityCommons.Interfaces.Visualization.Camera
{
    public interface ICameraTarget
    {
        Vector2D Position { get; }
    }
}
