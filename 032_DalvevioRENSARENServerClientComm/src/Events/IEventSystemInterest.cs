namespace Dalvevio.Events {
    /// <summary>
    /// Marker for objects that can be registered with an IEventSystem: publishers get the system
    /// to publish to, listeners get the events they listen for.
    /// </summary>
    public interface IEventSystemInterest {
    }
}
