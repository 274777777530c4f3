/*
 * Sets the camera target that a follow module uses.
 */
namespace RENSAREN.UnityCommons.Interfaces.Visualization.Camera
{
    public interface IFollowTargetModule
    {
        void SetTarget(ICameraTarget target);
    }
}
