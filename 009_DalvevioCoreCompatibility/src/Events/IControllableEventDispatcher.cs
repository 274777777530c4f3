/*
 * Extends the event dispatcher with Start and Stop calls that control dispatching.
 */
namespace Dalvevio.Core.Compatibility.Events {
    public interface IControllableEventDispatcher : IEventDispatcher {
        void Start();
        void Stop();
    }
}
