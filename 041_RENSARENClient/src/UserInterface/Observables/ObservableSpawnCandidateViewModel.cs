using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.ViewModels;

namespace RENSAREN.Client.UserInterface.Observables
{
    /// <summary>
    /// Observable variable of one spawn candidate of the spawn selection. A closed type of its own, so bindings and fields need no
    /// generic instantiation of ObservableVariable; ValueChanged fires only when the value changes.
    /// </summary>
    public class ObservableSpawnCandidateViewModel : ObservableVariable<ISpawnCandidateViewModel>
    {
        public ObservableSpawnCandidateViewModel()
        {
        }

        public ObservableSpawnCandidateViewModel(ISpawnCandidateViewModel value) : base(value)
        {
        }
    }
}
