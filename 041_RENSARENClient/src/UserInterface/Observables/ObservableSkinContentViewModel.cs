using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;

namespace RENSAREN.Client.UserInterface.Observables
{
    /// <summary>
    /// Observable variable of the selected skin of a ship or character. A closed type of its own, so bindings and fields need no
    /// generic instantiation of ObservableVariable; ValueChanged fires only when the value changes.
    /// </summary>
    public class ObservableSkinContentViewModel : ObservableVariable<ISkinContentViewModel>
    {
        public ObservableSkinContentViewModel()
        {
        }

        public ObservableSkinContentViewModel(ISkinContentViewModel value) : base(value)
        {
        }
    }
}
