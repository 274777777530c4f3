/*
 * Creates a camera controller with no arguments.
 */
namespace RENSAREN.UnityCommons.Interfaces.Visualization.Camera
{
    public interface ICameraControllerFactory
    {
        ICameraController Create();
    }
}
