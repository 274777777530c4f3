using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;

namespace RENSAREN.Client.UserInterface.Observables
{
    /// <summary>
    /// Observable variable of the selected content, or the content of a loadout slot; null while the slot is empty. A closed type of its own, so bindings and fields need no
    /// generic instantiation of ObservableVariable; ValueChanged fires only when the value changes.
    /// </summary>
    public class ObservableContentViewModel : ObservableVariable<IContentViewModel>
    {
        public ObservableContentViewModel()
        {
        }

        public ObservableContentViewModel(IContentViewModel value) : base(value)
        {
        }
    }
}
