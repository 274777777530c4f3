using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.ViewModels.Common;

namespace RENSAREN.Client.UserInterface.Observables
{
    /// <summary>
    /// Observable variable of the friends list; null until the list has been loaded. A closed type of its own, so bindings and fields need no
    /// generic instantiation of ObservableVariable; ValueChanged fires only when the value changes.
    /// </summary>
    public class ObservableFriendsListViewModel : ObservableVariable<IFriendsListViewModel>
    {
        public ObservableFriendsListViewModel()
        {
        }

        public ObservableFriendsListViewModel(IFriendsListViewModel value) : base(value)
        {
        }
    }
}
