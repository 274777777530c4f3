/*
 * Receives each update's IDeltaTime; dispatchers register and unregister it.
 */
namespace RENSAREN.Core.Compatibility.Timing
{
    using Time;

    public interface IUpdatableSystem
    {
        void Update(IDeltaTime delta);
    }
}
