using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.ViewModels;

namespace RENSAREN.Client.UserInterface.Observables
{
    /// <summary>
    /// Observable variable of a character view model, such as the active or the shown character; null while there is none. A closed type of its own, so bindings and fields need no
    /// generic instantiation of ObservableVariable; ValueChanged fires only when the value changes.
    /// </summary>
    public class ObservableCharacterViewModel : ObservableVariable<ICharacterViewModel>
    {
        public ObservableCharacterViewModel()
        {
        }

        public ObservableCharacterViewModel(ICharacterViewModel value) : base(value)
        {
        }
    }
}
