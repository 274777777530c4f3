using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Progression;

namespace RENSAREN.Client.UserInterface.Observables
{
    /// <summary>
    /// Observable variable of the achievement currently shown; null while there is none. A closed type of its own, so bindings and fields need no
    /// generic instantiation of ObservableVariable; ValueChanged fires only when the value changes.
    /// </summary>
    public class ObservableAchievementViewModel : ObservableVariable<IAchievementViewModel>
    {
        public ObservableAchievementViewModel()
        {
        }

        public ObservableAchievementViewModel(IAchievementViewModel value) : base(value)
        {
        }
    }
}
