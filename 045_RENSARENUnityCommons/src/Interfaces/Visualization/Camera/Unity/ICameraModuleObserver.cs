/*
 * Callback target told when a camera module reaches its target position.
 */
namespace RENSAREN.UnityCommons.Interfaces.Visualization.Camera.Unity
{
    public interface ICameraModuleObserver
    {
        void OnTargetPositionReached();
    }
}
