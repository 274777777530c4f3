namespace Dalvevio.Events {
    /// <summary>
    /// Marker for everything that can be published through the event system. The event's runtime
    /// type decides which listeners receive it.
    /// </summary>
    public interface IEvent {
    }
}
