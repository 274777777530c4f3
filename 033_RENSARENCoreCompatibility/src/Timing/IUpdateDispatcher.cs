/*
 * Schedules tasks, registers and unregisters systems, and creates child dispatchers; disposable.
 */
using System;

namespace RENSAREN.Core.Compatibility.Timing
{
    public interface IUpdateDispatcher : IDisposable
    {
        void Schedule(IUpdatableTask task);

        void Register(IUpdatableSystem system);
        void Unregister(IUpdatableSystem system);

        IUpdateDispatcher CreateChildDispatcher();
    }
}
