using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI;

namespace RENSAREN.Client.UserInterface.Observables
{
    /// <summary>
    /// Observable variable of a chat channel; null until the channel has been joined. A closed type of its own, so bindings and fields need no
    /// generic instantiation of ObservableVariable; ValueChanged fires only when the value changes.
    /// </summary>
    public class ObservableChatChannelViewModel : ObservableVariable<IChatChannelViewModel>
    {
        public ObservableChatChannelViewModel()
        {
        }

        public ObservableChatChannelViewModel(IChatChannelViewModel value) : base(value)
        {
        }
    }
}
