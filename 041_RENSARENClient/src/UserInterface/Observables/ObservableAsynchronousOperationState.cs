using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.UserInterface.Utilities;

namespace RENSAREN.Client.UserInterface.Observables
{
    /// <summary>
    /// Observable variable of the state of an asynchronous operation. A closed type of its own, so bindings and fields need no
    /// generic instantiation of ObservableVariable; ValueChanged fires only when the value changes.
    /// </summary>
    public class ObservableAsynchronousOperationState : ObservableVariable<AsynchronousOperationState>
    {
        public ObservableAsynchronousOperationState()
        {
        }

        public ObservableAsynchronousOperationState(AsynchronousOperationState value) : base(value)
        {
        }
    }
}
