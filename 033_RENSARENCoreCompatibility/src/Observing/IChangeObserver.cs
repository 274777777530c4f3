/*
 * Takes listeners through Register and calls through Send as actions on a T; disposable.
 */
namespace RENSAREN.Core.Compatibility.Observing
{
    using System;

    public interface IChangeObserver : IDisposable
    {
        void Register<T>(T changeListener);

        void Send<T>(Action<T> sendFunction);
    }
}
