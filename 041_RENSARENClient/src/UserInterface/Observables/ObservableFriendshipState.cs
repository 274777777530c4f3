using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.ViewModels.Common;

namespace RENSAREN.Client.UserInterface.Observables
{
    /// <summary>
    /// Observable variable of the friendship state between the own account and another player. A closed type of its own, so bindings and fields need no
    /// generic instantiation of ObservableVariable; ValueChanged fires only when the value changes.
    /// </summary>
    public class ObservableFriendshipState : ObservableVariable<FriendshipState>
    {
        public ObservableFriendshipState()
        {
        }

        public ObservableFriendshipState(FriendshipState value) : base(value)
        {
        }
    }
}
