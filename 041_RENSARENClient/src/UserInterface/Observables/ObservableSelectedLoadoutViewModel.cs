using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Loadout;

namespace RENSAREN.Client.UserInterface.Observables
{
    /// <summary>
    /// Observable variable of the loadout selected on the loadout screen. A closed type of its own, so bindings and fields need no
    /// generic instantiation of ObservableVariable; ValueChanged fires only when the value changes.
    /// </summary>
    public class ObservableSelectedLoadoutViewModel : ObservableVariable<ISelectedLoadoutViewModel>
    {
        public ObservableSelectedLoadoutViewModel()
        {
        }

        public ObservableSelectedLoadoutViewModel(ISelectedLoadoutViewModel value) : base(value)
        {
        }
    }
}
