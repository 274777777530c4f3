/*
 * Sets the distance at which the global fog starts.
 */
namespace RENSAREN.UnityCommons.Visualization.JANCamera
{
    public interface IGlobalFogAccess
    {
        void SetFogParameters(float startDistance);
    }
}
