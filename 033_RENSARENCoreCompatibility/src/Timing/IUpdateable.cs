/*
 * Something updated with a plain float delta instead of IDeltaTime.
 */
namespace RENSAREN.Core.Compatibility.Timing
{
    public interface IUpdateable
    {
        void Update(float delta);
    }
}
