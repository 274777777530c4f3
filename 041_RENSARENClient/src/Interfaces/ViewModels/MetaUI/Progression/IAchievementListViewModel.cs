/*
 * Lists achievement view models in an observable collection with observable completed and total
 * counts and a flag for unclaimed achievements.
 */
using Dalvevio.Unity.NGUI.DataBinding;
using System;

namespace RENSAREN.Client.Interfaces.ViewModels.MetaUI.Progression {
    public interface IAchievementListViewModel : IDisposable {
        IObservableCollection<IAchievementViewModel> AchievementViewModels { get; }
        IObservableValue<int> AchievementsCompleted { get; }
        IObservableValue<int> AchievementsTotal { get; }
        IObservableValue<bool> HasUnclaimedAchievements { get; }
    }
}
