namespace Dalvevio.Events {
    /// <summary>
    /// Base of every listener. Registration scans for the typed variants below.
    /// </summary>
    public interface IEventListener : IEventSystemInterest {
    }

    /// <summary>
    /// Receives every published event whose runtime type is T (or derives from T) while the
    /// listener is registered.
    /// </summary>
    public interface IEventListener<T> : IEventListener {
        void On(T eventData);
    }
}
