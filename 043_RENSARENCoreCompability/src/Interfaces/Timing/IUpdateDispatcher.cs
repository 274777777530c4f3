using System;

namespace RENSAREN.Core.Compability.Interfaces.Timing
{
    /// <summary>
    ///     Dispatches Update Calls to all late bound UpdatableSystems.
    /// </summary>
    public interface IUpdateDispatcher : IDisposable
    {
        /// <summary>
        /// Tasks are scheduled and systems are registered, each with a matching call to remove
        /// them.
        /// </summary>
        void Schedule(IUpdatableTask task);
        void Unschedule(IUpdatableTask task);

        void Register(IUpdatableSystem system);
        void Unregister(IUpdatableSystem system);

        /// <summary>
        ///     Creates a child dispatcher.
        ///     A child dispatcher inherits its parent and can only exist as long as parent.
        /// </summary>
        /// <returns>A child UpdateDispatcher.</returns>
        IUpdateDispatcher CreateChildDispatcher();
    }
}
