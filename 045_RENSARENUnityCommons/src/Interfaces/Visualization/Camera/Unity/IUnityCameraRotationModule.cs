/*
 * A camera rotation part with current and projected rotation, turning by or to an angle either
 * immediately or smoothed, and updated by a time delta.
 */
namespace RENSAREN.UnityCommons.Interfaces.Visualization.Camera.Unity
{
    public interface IUnityCameraRotationModule
    {
        float CurrentRotation { get; }
        float ProjectedRotation { get; }

        void Update(float delta);

        void RotateBy(float amount);
        void RotateBySmoothed(float amount);

        void RotateTo(float angle);
        void RotateToSmoothed(float amount);
    }
}
