/*
 * Exposes a single call that raises its event.
 */
namespace Dalvevio.Core.Compatibility.Timers {
    public interface ITrigger {
        void RaiseEvent();
    }
}
