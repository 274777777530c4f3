using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;

namespace RENSAREN.Client.UserInterface.Observables
{
    /// <summary>
    /// Observable variable of another player, such as the one challenged; null until known. A closed type of its own, so bindings and fields need no
    /// generic instantiation of ObservableVariable; ValueChanged fires only when the value changes.
    /// </summary>
    public class ObservableOtherPlayerViewModel : ObservableVariable<IOtherPlayerViewModel>
    {
        public ObservableOtherPlayerViewModel()
        {
        }

        public ObservableOtherPlayerViewModel(IOtherPlayerViewModel value) : base(value)
        {
        }
    }
}
