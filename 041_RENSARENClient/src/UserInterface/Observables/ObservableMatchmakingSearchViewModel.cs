using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI;

namespace RENSAREN.Client.UserInterface.Observables
{
    /// <summary>
    /// Observable variable of the running matchmaking search; null while no search runs. A closed type of its own, so bindings and fields need no
    /// generic instantiation of ObservableVariable; ValueChanged fires only when the value changes.
    /// </summary>
    public class ObservableMatchmakingSearchViewModel : ObservableVariable<IMatchmakingSearchViewModel>
    {
        public ObservableMatchmakingSearchViewModel()
        {
        }

        public ObservableMatchmakingSearchViewModel(IMatchmakingSearchViewModel value) : base(value)
        {
        }
    }
}
