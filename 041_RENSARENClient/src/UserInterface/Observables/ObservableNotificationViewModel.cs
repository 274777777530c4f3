using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.ViewModels.Common;

namespace RENSAREN.Client.UserInterface.Observables
{
    /// <summary>
    /// Observable variable of the notification currently shown; null while none is. A closed type of its own, so bindings and fields need no
    /// generic instantiation of ObservableVariable; ValueChanged fires only when the value changes.
    /// </summary>
    public class ObservableNotificationViewModel : ObservableVariable<INotificationViewModel>
    {
        public ObservableNotificationViewModel()
        {
        }

        public ObservableNotificationViewModel(INotificationViewModel value) : base(value)
        {
        }
    }
}
