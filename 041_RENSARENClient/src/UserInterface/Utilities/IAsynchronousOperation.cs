/*
 * Operation driven by Start and Reset, with its current AsynchronousOperationState published as an
 * observable value that bindings can follow.
 */
using Dalvevio.Unity.NGUI.DataBinding;

namespace RENSAREN.Client.UserInterface.Utilities
{
    public interface IAsynchronousOperation
    {
        void Start();
        void Reset();

        IObservableValue<AsynchronousOperationState> State { get; }
    }
}
