namespace Dalvevio.Events {
    /// <summary>
    /// Connects publishers and listeners. Registering the same interest twice keeps one entry.
    /// </summary>
    public interface IEventSystem {
        void Register(IEventSystemInterest interest);
        void Unregister(IEventSystemInterest interest);
    }
}
