/*
 * Base contract for dispatched events, each carrying one object exposed as SynchronizationTarget.
 */
namespace Dalvevio.Core.Compatibility.Events {
    public interface IEvent {
        object SynchronizationTarget { get; }
    }
}
