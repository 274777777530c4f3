/*
 * Creates a Unity camera controller with no arguments.
 */
namespace RENSAREN.UnityCommons.Interfaces.Visualization.Camera.Unity
{
    public interface IUnityCameraControllerFactory
    {
        IUnityCameraController Create();
    }
}
