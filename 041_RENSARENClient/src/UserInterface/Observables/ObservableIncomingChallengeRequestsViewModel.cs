using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.UserInterface.ViewModels.MetaUI.Content;

namespace RENSAREN.Client.UserInterface.Observables
{
    /// <summary>
    /// Observable variable of the incoming challenge requests; null until they are known. A closed type of its own, so bindings and fields need no
    /// generic instantiation of ObservableVariable; ValueChanged fires only when the value changes.
    /// </summary>
    public class ObservableIncomingChallengeRequestsViewModel : ObservableVariable<IIncomingChallengeRequestsViewModel>
    {
        public ObservableIncomingChallengeRequestsViewModel()
        {
        }

        public ObservableIncomingChallengeRequestsViewModel(IIncomingChallengeRequestsViewModel value) : base(value)
        {
        }
    }
}
