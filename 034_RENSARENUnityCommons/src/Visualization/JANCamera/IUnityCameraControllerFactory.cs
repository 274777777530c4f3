/*
 * A factory whose Create returns an IUnityCameraController.
 */
namespace RENSAREN.UnityCommons.Visualization.JANCamera
{
    public interface IUnityCameraControllerFactory
    {
        IUnityCameraController Create();
    }
}
