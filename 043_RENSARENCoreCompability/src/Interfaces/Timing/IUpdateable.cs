/*
 * Update taking a raw float delta instead of an IDeltaTime.
 */
namespace RENSAREN.Core.Compability.Interfaces.Timing
{
    public interface IUpdateable
    {
        void Update(float delta);
    }
}
